/*
 * Lets a settings view pick a sound and test it through the controller's SoundService with play,
 * play-looping and stop commands. Unlike the other settings view models, it does not forward its
 * property changes to the controller. The two play commands are enabled only while the service
 * reports that the selected sound exists, and a change of selection makes them re-query that.
 */
using RALVIDOR.Base;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Contract.Extensions;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows.Input;

namespace RALVIDOR.Audience.Module.ViewModels
{
    public class AudienceConfig_SoundsViewModel : BindableBase
    {
        private IAudienceController controller;
        private ILogger logger;

        public AudienceConfig_SoundsViewModel(IAudienceController controllerParam, ILogger<AudienceConfigViewModel> loggerParam)
        {
            this.controller = controllerParam;
            this.logger = loggerParam;

            // Both play commands share CanPlaySound, so they are always enabled or disabled
            // together.
            PlaySoundCommand = new DelegateCommand<object>(OnPlaySound, CanPlaySound);
            PlaySoundLoopingCommand = new DelegateCommand<object>(OnPlayLoopingSound, CanPlaySound);
            // No can-execute predicate, so stop stays enabled even when nothing is playing.
            StopSoundCommand = new DelegateCommand<object>(OnStopSound);
        }

        public ICommand PlaySoundCommand { get; private set; }

        public ICommand PlaySoundLoopingCommand { get; private set; }

        public ICommand StopSoundCommand { get; private set; }

        /// <summary>
        /// Starts at WELCOME, so the first can-execute check asks about that sound.
        /// </summary>
        private SoundInfoEnums _soundSelector = SoundInfoEnums.WELCOME;

        public SoundInfoEnums SoundSelector
        {
            get { return _soundSelector; }
            // Changing the selection re-queries CanPlaySound, so button state follows the selection.
            set
            {
                if (SetProperty(ref _soundSelector, value))
                {
                    ((DelegateCommand<object>)PlaySoundCommand).RaiseCanExecuteChanged();
                    ((DelegateCommand<object>)PlaySoundLoopingCommand).RaiseCanExecuteChanged();
                }
            }
        }

        public Dictionary<SoundInfoEnums, string> PossibleSoundChoices
        {
            get
            {
                // Lists every SoundInfoEnums member, whether or not its sound exists; CanPlaySound
                // handles missing ones.
                return Enum.GetValues(typeof(SoundInfoEnums)).Cast<SoundInfoEnums>().ToDictionary(
                                        x => x,
                                        x => x.GetDescription());
            }
        }

        //Sound testing routines (Play, Play Loop, Stop)
        private void OnPlaySound(object arg)
        {
            // Plays the current selection once; the command argument is not used.
            controller.SoundService.PlaySound((SoundInfoEnums)SoundSelector);
        }
        private void OnPlayLoopingSound(object arg)
        {
            // Like OnPlaySound, but through PlaySoundLooping.
            controller.SoundService.PlaySoundLooping((SoundInfoEnums)SoundSelector);
        }
        private void OnStopSound(object arg)
        {
            // Stops through the service whichever sound it is playing.
            controller.SoundService.StopSound();
        }
        private bool CanPlaySound(object arg)
        {
            // Asked again on every can-execute query, so the result follows the service rather
            // than a cached value.
            return controller.SoundService.QuerySoundExists((SoundInfoEnums)SoundSelector);
        }
    }
}
