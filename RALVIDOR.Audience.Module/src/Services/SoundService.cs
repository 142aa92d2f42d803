using RALVIDOR.Base.CustomTypes;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Windows;

namespace RALVIDOR.Audience.Module.Services
{
    /// <summary>
    /// Loads the embedded match sounds and plays them when timer and match-state events arrive from
    /// the hub.
    /// </summary>
    public class SoundService : ISoundService
    {
        [SuppressMessage("Design", "CA1051:Do not declare visible instance fields", Justification = "Non-public facing context where ease is more important than rigorous style checks")]
        private IInfrastructureHubClient hubClient;

        [SuppressMessage("Design", "CA1051:Do not declare visible instance fields", Justification = "Non-public facing context where ease is more important than rigorous style checks")]
        private readonly ILogger logger;

        private List<SoundPlayerInfo> soundPlayerCollection = new List<SoundPlayerInfo>();
        private ushort currentTime;
        private MatchStateType currentState;
        /// <summary>
        /// Static but reset by every constructor, and not read anywhere here.
        /// </summary>
        private static int registrationCount;

        /// <summary>
        /// Constructor for SoundService implementation class for ISoundService, thats used to
        /// queue and play sounds during a match
        /// </summary>
        /// <param name="hubClientParam">Injected Infrastructure Hub Client</param>
        [ExcludeFromCodeCoverage]
        public SoundService(IInfrastructureHubClient hubClientParam, ILogger<SoundService> loggerParam)
        {
            hubClient = hubClientParam;

            // Registered before the logger is assigned; until then, any event that triggers
            // logging would find logger null.
            HubClientRegisterHandlers();
            logger = loggerParam;
            // Load writes to the logger, so it has to come after the logger is assigned.
            Load();

            // Starting at 1 rather than 0 means no end-of-match sound can play until the timer has
            // actually reported zero.
            currentTime = 1;
            currentState = MatchStateType.NoCurrentlyActiveEvent;
            registrationCount = 0;
        }

        /// <summary>
        /// Deregister the SignalR client handler assignments
        /// </summary>
        private void HubClientDisposeHandlers()
        {
        }

        /// <summary>
        /// Register the SignalR client handler assignments
        /// </summary>
        private void HubClientRegisterHandlers()
        {
            // Hub callbacks come in on background threads; they are moved to the UI dispatcher so
            // state changes and playback happen on one thread.
            hubClient.Hub.On("MatchTimerWarning1", () => Application.Current.Dispatcher.InvokeAsync(MatchTimerWarning1Event));
            hubClient.Hub.On("MatchTimerWarning2", () => Application.Current.Dispatcher.InvokeAsync(MatchTimerWarning2Event));
            hubClient.Hub.On("TimeOutWarning1", () => Application.Current.Dispatcher.InvokeAsync(TimeOutWarning1Event));
            hubClient.Hub.On<ushort>("MatchTimerChanged", (data) =>
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    MatchTimerValueChanged(data);
                });
            });
            hubClient.Hub.On<MatchStatusInfo>("MatchStatusInfoChanged", (data) =>
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    OnMatchStatusInfoChanged(data);
                });
            });
        }

        /// <summary>
        /// Public method to query a sound exists, used to detect a bad OEM install
        /// </summary>
        /// <param name="soundId">Sound ID enum</param>
        /// <returns>True if exists, otherwise False</returns>
        public bool QuerySoundExists(SoundInfoEnums soundId)
        {
            logger.LogInformation("SoundService QuerySoundExists()");
            foreach (SoundPlayerInfo tempSP in soundPlayerCollection)
            {
                if (tempSP.SoundInfo.SoundId == soundId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Public method to play a sound
        /// </summary>
        /// <param name="soundId">Sound ID enum</param>
        public void PlaySound(SoundInfoEnums soundId)
        {
            try
            {
                // Plays every entry with the matching ID; an ID with no entry plays nothing and
                // logs nothing.
                foreach (SoundPlayerInfo tempSP in soundPlayerCollection)
                {
                    if (tempSP.SoundInfo.SoundId == soundId)
                    {
                        logger.LogInformation($"SoundService PlaySound(): {soundId}");
                        tempSP.Player.Play();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogError($"Error playing sound for Sound ID {soundId} ", ex);
            }
        }

        /// <summary>
        /// Public method to play a sound in a loop
        /// </summary>
        /// <param name="soundId">Sound ID enum</param>
        public void PlaySoundLooping(SoundInfoEnums soundId)
        {
            try
            {
                foreach (SoundPlayerInfo tempSP in soundPlayerCollection)
                {
                    if (tempSP.SoundInfo.SoundId == soundId)
                    {
                        logger.LogInformation($"SoundService PlaySound(): {soundId}");
                        // PlayLooping keeps playing until Stop is called on the same player.
                        tempSP.Player.PlayLooping();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.LogError($"Error playing sound for Sound ID {soundId} ", ex);
            }
        }

        /// <summary>
        /// Public method to stop a sound if playing in a loop mode
        /// </summary>
        public void StopSound()
        {
            try
            {
                // Only the first player in the list is stopped. A loop started on any other entry
                // keeps playing. If the list is empty, the indexer throws and the error is logged.
                soundPlayerCollection[0].Player.Stop();
            }
            catch (Exception ex)
            {
                logger.LogError("Error stopping sound {0}", ex);
            }
        }

        /// <summary>
        /// Method that loads the application sounds and associates them to sound players
        /// </summary>
        public void Load()
        {
            // Resource names are the assembly name plus ".Sounds." plus the file name. MatchResult
            // and Fanfare use the same file, as do the two timer warnings, each with its own player.
            TupleList<SoundInfoEnums, string> soundList = new TupleList<SoundInfoEnums, string>
            {
                { SoundInfoEnums.Start, Assembly.GetExecutingAssembly().GetName().Name + ".Sounds.CHARGE.wav" },
                { SoundInfoEnums.RALVIDORLogo, Assembly.GetExecutingAssembly().GetName().Name + ".Sounds.Logo.wav" },
                { SoundInfoEnums.Restart, Assembly.GetExecutingAssembly().GetName().Name + ".Sounds.3BELLS.wav" },
                { SoundInfoEnums.Pause, Assembly.GetExecutingAssembly().GetName().Name + ".Sounds.FOGHORN.wav" },
                { SoundInfoEnums.End, Assembly.GetExecutingAssembly().GetName().Name + ".Sounds.ENDMATCH.wav" },
                { SoundInfoEnums.Timer1, Assembly.GetExecutingAssembly().GetName().Name + ".Sounds.WARNEOM.wav" },
                { SoundInfoEnums.Timer2, Assembly.GetExecutingAssembly().GetName().Name + ".Sounds.WARNEOM.wav" },
                { SoundInfoEnums.MatchResults, Assembly.GetExecutingAssembly().GetName().Name + ".Sounds.Fanfare.wav" },
                { SoundInfoEnums.Loopz, Assembly.GetExecutingAssembly().GetName().Name + ".Sounds.Loopz.wav" },
                { SoundInfoEnums.Silent, Assembly.GetExecutingAssembly().GetName().Name + ".Sounds.Silent.wav" },
                { SoundInfoEnums.Fanfare, Assembly.GetExecutingAssembly().GetName().Name + ".Sounds.Fanfare.wav" }
            };

            logger.LogInformation("SoundService Load() Begin");
            // Clearing first means calling Load again rebuilds the list instead of adding
            // duplicates.
            soundPlayerCollection.Clear();
            try
            {
                foreach (var item in soundList)
                {
                    SoundPlayerInfo sp = new SoundPlayerInfo(new SoundInfo(item.Item1, item.Item2));
                    soundPlayerCollection.Add(sp);
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error trying to setup the sounds", ex);
                // Rethrown, so a failure here also fails the constructor that calls Load.
                throw;
            }
            logger.LogInformation("SoundService Load() End");
        }

        /// <summary>
        /// Method used to examine time and state transitions and issue sounds appropriately based on configuration
        /// </summary>
        /// <param name="time">Current time</param>
        /// <param name="state">Current state</param>
        public void ProcessEndSounds(ushort time, MatchStateType state)
        {
            // The MatchOver sound plays only when the timer reaches exactly zero in one of the
            // listed states; any other time or state plays nothing.
            if (time == 0)
            {
                switch (state)
                {
                    case MatchStateType.MatchAuto:
                    case MatchStateType.MatchTeleop:
                    case MatchStateType.MatchTransition:
                    case MatchStateType.WaitingForMatchPreviewTO:
                    case MatchStateType.WaitingForCommit:
                    case MatchStateType.MatchCancelled:
                        PlaySound(SoundInfoEnums.End);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Event Handler triggered when the match timer value changes.
        /// </summary>
        /// <param name="timeLeftParam">Current timeleft (ushort) passed from event</param>
        public void MatchTimerValueChanged(ushort timeLeftParam)
        {
            // will issue sounds based on Time, as well as state transition based
            // on the parameter to the method called. So, if we are in Timeout and it counts by
            // and hits zero, a MatchOver sound has to happen.
            this.currentTime = timeLeftParam;
            // Uses the last state received. A zero that arrives before its state change is checked
            // against the old state.
            ProcessEndSounds(this.currentTime, this.currentState);
        }

        /// <summary>
        /// Event Handler triggered when theh match status changes * state, to react and issue sounds
        /// based on configuration)
        /// </summary>
        /// <param name="statusParam"></param>
        private void OnMatchStatusInfoChanged(MatchStatusInfo statusParam)
        {
            // The state is stored before anything plays, so timer ticks that come after this use
            // the new state.
            this.currentState = statusParam.MatchState;
            switch (statusParam.MatchState)
            {
                case MatchStateType.MatchAuto:
                    PlaySound(SoundInfoEnums.Start);
                    break;
                case MatchStateType.MatchTeleop:
                    PlaySound(SoundInfoEnums.Restart);
                    break;
                case MatchStateType.WaitingForPrestartTO:
                    PlaySound(SoundInfoEnums.Pause);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Event Handler triggered when the match timer warning 2 event occurs.
        /// </summary>
        private void MatchTimerWarning2Event()
        {
            PlaySound(SoundInfoEnums.Timer2);
        }

        /// <summary>
        /// Event Handler triggered when the match timer warning 1 event occurs.
        /// </summary>
        private void MatchTimerWarning1Event()
        {
            PlaySound(SoundInfoEnums.Timer1);
        }

        private void TimeOutWarning1Event()
        {
            // Plays the result sound only in the finished or damaged states; in any other state
            // the warning is silent.
            if (currentState == MatchStateType.MatchTransition ||
                currentState == MatchStateType.WaitingForMatchPreviewTO ||
                currentState == MatchStateType.WaitingForCommit ||
                currentState == MatchStateType.MatchCancelled)
            {
                PlaySound(SoundInfoEnums.MatchResults);
            }
        }
    }

    /// <summary>
    /// Wrapper of SoundPlayer that contains an asociated sound info element.  This is kept in a list of players within
    /// the SoundService, identified on ID to play.
    /// </summary>
    public class SoundPlayerInfo
    {
        private SoundInfo soundInfo;
        /// <summary>
        /// Each entry owns its own player, so different sounds can be started and stopped
        /// separately.
        /// </summary>
        private System.Media.SoundPlayer player = new System.Media.SoundPlayer();

        /// <summary>
        /// Constructor to facilitate creation of these items
        /// </summary>
        /// <param name="soundInfoParam">SoundInfo containing ID and the embedded resource name of the sound</param>
        public SoundPlayerInfo(SoundInfo soundInfoParam)
        {
            this.SoundInfo = soundInfoParam;
        }

        /// <summary>
        /// Openly accessible SoundPlayer for references
        /// </summary>
        public System.Media.SoundPlayer Player
        {
            get
            {
                return player;
            }
        }

        /// <summary>
        /// SoundInfo is the settable & getable element of the class that allows configs to invoke the internal player
        /// and load the sound from the assembly's embedded resources, named by the SoundInfo element.
        /// </summary>
        public SoundInfo SoundInfo
        {
            get
            {
                return soundInfo;
            }
            set
            {
                soundInfo = value;

                // The stream comes from the executing assembly's embedded resources. For an
                // unknown name it is null, and the sound is not loaded.
                player.Stream =
                    Assembly.GetExecutingAssembly().GetManifestResourceStream(soundInfo.FileName);
                if (player.Stream != null)
                {
                    // Load reads the whole stream up front, so the first Play does not wait on
                    // loading.
                    player.Load();
                }
            }
        }
    }
}
