/*
 * Links the match software to a Logix controller by connecting with addresses from the application
 * settings and binding named controller tags. Output calls write boolean tags for station, robot,
 * center-field, score and sound signals, and changes on input tags become event-aggregator events.
 * Initialize creates and connects the controller, then InititalizeTags creates every tag, attaches
 * Changed handlers, gathers the input tags into one group and publishes their first IO states.
 * Every output call goes through SetBool, which initializes on demand, writes one tag and records
 * any failure in the shared error message. CheckEStop reads the input group in one call, and the
 * Changed handlers publish EStopChanged, PLCIOStatusChanged or PLCScoreStatusChanged events.
 */
using System;
using System.Text;
using RALVIDOR.Contract;
using RALVIDOR.Match.Module.Events;
using System.Configuration;

namespace RALVIDOR.Match.Module.Services
{
    /// <summary>
    /// Service Agent for the PLC specific methods
    /// </summary>
    public class PLCService : IPLCService
    {
        #region private member variables
        /// <summary>
        /// Receives the EStopChanged, PLCIOStatusChanged and PLCScoreStatusChanged publications
        /// from MatchReset, InititalizeTags and the Changed handlers.
        /// </summary>
        private Microsoft.Practices.Composite.Events.IEventAggregator _eventAggregator;
        /// <summary>
        /// Receives every error, warning and trace message written by this class.
        /// </summary>
        private Microsoft.Practices.Composite.Logging.ILoggerFacade _logger;

        /// <summary>
        /// Created and connected by Initialize. Every Logix.Tag below is bound to this instance
        /// when InititalizeTags runs, so the tags stay null until a successful Initialize.
        /// </summary>
        private Logix.Controller _plcController = null;
        /// <summary>
        /// Holds the last recorded error. Initialize, CheckEStop, SetBool and the GetErrorMessage
        /// overloads overwrite it, so it describes only the most recent call that touched it.
        /// </summary>
        private string _errorMessage = null;
        /// <summary>
        /// Set to true only after the controller connects and all tags are created. SetBool and
        /// CheckEStop consult it before they touch the controller.
        /// </summary>
        bool _initialized = false;
        /// <summary>
        /// Address and path passed to the Logix.Controller constructor in Initialize, loaded from
        /// the SCCIP and SCCPath application settings. A missing setting leaves null here.
        /// </summary>
        string _sccIP = "";
        string _sccPath = "";
        /// <summary>
        /// Loaded from the REDSCCIP and REDSCCPath settings, but only by the parameterless
        /// constructor.
        /// </summary>
        string _redSCCIP = "";
        string _redSCCPath = "";

        /// <summary>
        /// Despite its name, this group holds all 18 input tags that are read together: the six
        /// E-stops, four IO-ok flags, the heartbeat, four goal and penalty counters and three
        /// scoring IO-ok flags.
        /// </summary>
        private Logix.TagGroup _estopTagGroup = null;

        /// <summary>
        /// E-stop inputs for each station. Their Changed handlers publish EStopChanged, and
        /// MatchReset reads their current Value to choose the fast-flash state.
        /// </summary>
        private Logix.Tag _redStation1EStop = null;
        private Logix.Tag _redStation2EStop = null;
        private Logix.Tag _redStation3EStop = null;

        private Logix.Tag _blueStation1EStop = null;
        private Logix.Tag _blueStation2EStop = null;
        private Logix.Tag _blueStation3EStop = null;

        /// <summary>
        /// Steady station light outputs. StationLight writes them, and MatchReset turns them off.
        /// </summary>
        private Logix.Tag _blueStation1Light = null;
        private Logix.Tag _blueStation2Light = null;
        private Logix.Tag _blueStation3Light = null;

        private Logix.Tag _redStation1Light = null;
        private Logix.Tag _redStation2Light = null;
        private Logix.Tag _redStation3Light = null;

        /// <summary>
        /// Slow-flash station light outputs. StationLightSlow writes them, and MatchReset turns
        /// them off.
        /// </summary>
        private Logix.Tag _blueStation1LightSlow = null;
        private Logix.Tag _blueStation2LightSlow = null;
        private Logix.Tag _blueStation3LightSlow = null;

        private Logix.Tag _redStation1LightSlow = null;
        private Logix.Tag _redStation2LightSlow = null;
        private Logix.Tag _redStation3LightSlow = null;



        /// <summary>
        /// Fast-flash station light outputs. StationLightFast writes them, and MatchReset sets each
        /// one to match its station's E-stop state.
        /// </summary>
        private Logix.Tag _blueStation1LightFast = null;
        private Logix.Tag _blueStation2LightFast = null;
        private Logix.Tag _blueStation3LightFast = null;

        private Logix.Tag _redStation1LightFast = null;
        private Logix.Tag _redStation2LightFast = null;
        private Logix.Tag _redStation3LightFast = null;

        /// <summary>
        /// Station fault outputs, written by StationFault.
        /// </summary>
        private Logix.Tag _blueStation1Fault = null;
        private Logix.Tag _blueStation2Fault = null;
        private Logix.Tag _blueStation3Fault = null;

        private Logix.Tag _redStation1Fault = null;
        private Logix.Tag _redStation2Fault = null;
        private Logix.Tag _redStation3Fault = null;

        /// <summary>
        /// Match state outputs written by MatchRunning, MatchPause and FieldReset.
        /// </summary>
        private Logix.Tag _matchRunning = null;
        private Logix.Tag _matchPaused = null;
        private Logix.Tag _fieldReset = null;

        /// <summary>
        /// Robot fault outputs, written by RobotFault.
        /// </summary>
        private Logix.Tag _blueRobot1Fault = null;
        private Logix.Tag _blueRobot2Fault = null;
        private Logix.Tag _blueRobot3Fault = null;

        private Logix.Tag _redRobot1Fault = null;
        private Logix.Tag _redRobot2Fault = null;
        private Logix.Tag _redRobot3Fault = null;
        /// <summary>
        /// These four goal and penalty counters are created as DINT tags, unlike the BOOL tags, and
        /// their handlers cast the changed value to int.
        /// </summary>
        private Logix.Tag _blueTeamGoal = null;
        private Logix.Tag _blueTeamPenalty = null;

        private Logix.Tag _redTeamGoal = null;
        private Logix.Tag _redTeamPenalty = null;



        /// <summary>
        /// Scoring IO-ok inputs. Their handlers publish the SCORE_IO_TYPE_* statuses.
        /// </summary>
        private Logix.Tag _blueScoringIOIsOk = null;
        private Logix.Tag _redScoringIOIsOk = null;
        private Logix.Tag _auxScoringIOIsOk = null;

        /// <summary>
        /// Auxiliary score outputs, written as a pair by SpareScore.
        /// </summary>
        private Logix.Tag _auxRedScore = null;
        private Logix.Tag _auxBlueScore = null;
        /// <summary>
        /// Score light outputs. ScoreLight writes them, and FieldReset(true) clears them.
        /// </summary>
        private Logix.Tag _blueScoreLightOn = null;
        private Logix.Tag _redScoreLightOn = null;

        /// <summary>
        /// Center-field lights. Each colour has a steady tag and a fast-flash tag, and the
        /// CenterField*Light methods set the two together.
        /// </summary>
        private Logix.Tag _cfRedLight = null;
        private Logix.Tag _cfRedLightFast = null;
        private Logix.Tag _cfBlueLight = null;
        private Logix.Tag _cfBlueLightFast = null;
        private Logix.Tag _cfGreenLight = null;
        private Logix.Tag _cfGreenLightFast = null;

        /// <summary>
        /// Sound outputs selected by number 1 or 2 in the Sound overloads.
        /// </summary>
        private Logix.Tag _sound1 = null;
        private Logix.Tag _sound2 = null;

        /// <summary>
        /// IO-ok inputs for the blue, red, AS and aux IO. Their handlers log a warning when a value
        /// goes false and publish a PLCIOStatus.
        /// </summary>
        private Logix.Tag _blueIOIsOk = null;
        private Logix.Tag _redIOIsOk = null;
        private Logix.Tag _asIOIsOk = null;
        private Logix.Tag _auxIOIsOk = null;
        /// <summary>
        /// Reset output written by Reset. _auxBlue and _auxRed are written as a pair by SpareSCCE.
        /// </summary>
        private Logix.Tag _reset = null;
        private Logix.Tag _auxBlue = null;
        private Logix.Tag _auxRed = null;
        /// <summary>
        /// Heartbeat input. Its handler forwards each new value as the IO_TYPE_HEARTBEAT status.
        /// </summary>
        private Logix.Tag _heartbeat = null;


        #endregion private member variables

        #region constructor
        /// <summary>
        /// Creates an instance of the PLC Service object
        /// </summary>
        public PLCService()
        {
            // Only the configuration values are loaded here. The controller is not contacted until
            // Initialize or the first SetBool.
            _sccIP = ConfigurationManager.AppSettings.Get("SCCIP");
            _sccPath = ConfigurationManager.AppSettings.Get("SCCPath");
            _redSCCIP = ConfigurationManager.AppSettings.Get("REDSCCIP");
            _redSCCPath = ConfigurationManager.AppSettings.Get("REDSCCPath");
        }
        /// <summary>
        /// Takes the aggregator and logger used by publishing and logging, and loads only the SCCIP
        /// and SCCPath settings.
        /// </summary>
        public PLCService(Microsoft.Practices.Composite.Events.IEventAggregator eventAggregator, Microsoft.Practices.Composite.Logging.ILoggerFacade logger)
        {
            _eventAggregator = eventAggregator;
            _logger = logger;
            _sccIP = ConfigurationManager.AppSettings.Get("SCCIP");
            _sccPath = ConfigurationManager.AppSettings.Get("SCCPath");
        }
        #endregion constructor

        #region public properties

        /// <summary>
        /// Exposes the readiness flag with a public setter. Setting it to false makes the next
        /// Initialize, or the next SetBool, build and connect a new controller and recreate all
        /// tags.
        /// </summary>
        public bool Initialized
        {
            get { return _initialized; }
            set { _initialized = value; }
        }
        /// <summary>
        /// Gets the last stored Error Message
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
        }

#endregion public properties
        #region methods

        /// <summary>
        /// Initializes the PLC Controller
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
        {
            // When already initialized, the method returns true at once without checking the
            // connection again.
            if (!_initialized)
            {
                // Clears the previous message so that a successful run leaves ErrorMessage empty.
                _errorMessage = "";
                try
                {
                    // Any exception from the controller constructor is turned into a logged
                    // message and a false return instead of propagating.
                    _plcController = new Logix.Controller(_sccIP, _sccPath);
                }
                catch (Exception ex)
                {
                    _errorMessage = "PLC Error: " + ex.Message;
                    _logger.Log(_errorMessage, Microsoft.Practices.Composite.Logging.Category.Exception, Microsoft.Practices.Composite.Logging.Priority.High);
                    // _initialized is still false here, so this return and the two below report
                    // failure.
                    return _initialized;
                }
                // The controller reports construction problems through ErrorCode as well as
                // through exceptions, so a nonzero code is treated as a failure before any attempt
                // to connect.
                if (_plcController.ErrorCode != 0)
                {
                    _errorMessage = "PLC Error: " + _plcController.ErrorCode + " : " + _plcController.ErrorString;
                    _logger.Log(_errorMessage, Microsoft.Practices.Composite.Logging.Category.Exception, Microsoft.Practices.Composite.Logging.Priority.High);
                    return _initialized;
                }
                // Connect is checked through ErrorCode rather than a return value, and a nonzero
                // code stops initialization before any tags are created.
                _plcController.Connect();
                if (_plcController.ErrorCode != 0)
                {
                    _errorMessage = "PLC Error: " + _plcController.ErrorCode + " : " + _plcController.ErrorString;

                    _logger.Log(_errorMessage, Microsoft.Practices.Composite.Logging.Category.Exception, Microsoft.Practices.Composite.Logging.Priority.High);
                    return _initialized;
                }
                // The flag is set only after the tags are created. InititalizeTags can throw an
                // ApplicationException, and that exception passes out of this method to the
                // caller.
                InititalizeTags();
                _initialized = true;
            }
            return _initialized;
        }

        /// <summary>
        /// Unused
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _plcController_Action(object sender, Logix.ControllerEventArgs e)
        {
        }
        
        /// <summary>
        /// Checks the state of all EStop Tags
        /// </summary>
        /// <returns></returns>
        public bool CheckEStop()
        {
            // Needs both the flag and a live connection. The flag alone does not cover a
            // controller that dropped its link after Initialize.
            if (!_initialized || !_plcController.IsConnected)
            {
                _errorMessage = "Controller is not available";
                return false;
            }
            // Cleared first. WriteErrorMessage then refills it through GetErrorMessage with one
            // line per tag that has a nonzero ErrorCode, or leaves it empty.
            _errorMessage = "";
            // One GroupRead refreshes all 18 tags in the group, not only the E-stops. A nonzero
            // return means failure.
            int IRet = _plcController.GroupRead(_estopTagGroup);

            WriteErrorMessage(_plcController, _estopTagGroup);
         
            if(IRet != 0) { return false; }            
            return true;         
        }
        /// <summary>
        /// Plays a sound that is specific to the PLC device
        /// </summary>
        /// <param name="soundNumber"></param>
        /// <returns></returns>
        public bool Sound(int soundNumber)
        {
            // Only sound numbers 1 and 2 are mapped. Sound(1) writes true to the first sound tag,
            // and any other number returns false without writing.
            int soundTag = (int) soundNumber;
            switch (soundTag)
            {
                case 1: return SetBool(_sound1, true);
                case 2: return SetBool(_sound2, true);                
            }
            return false;
        }
        /// <summary>
        /// Turns a sound that is specific to the PLC device on or off
        /// </summary>
        /// <param name="soundNumber"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public bool Sound(int soundNumber, bool newValue)
        {
            // Unlike the one-argument overload, an unknown sound number leaves result at true and
            // writes nothing. For example, Sound(3, false) returns true.
            bool result = true;
            int soundTag = (int)soundNumber;
            switch (soundTag)
            {
                case 1: result = SetBool(_sound1, newValue); break;
                case 2: result = SetBool(_sound2, newValue); break;
            }
            return result;
        }
        /// <summary>
        /// Flags the PLC that the match is running
        /// </summary>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public bool MatchRunning(bool newValue)
        {
            // The result is exactly SetBool's return, so a write failure is also recorded in
            // ErrorMessage.
            bool result = true;
            result = SetBool(_matchRunning, newValue);
            return result;
        }
        /// <summary>
        /// Flags the PLC that the match is paused
        /// </summary>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public bool MatchPause(bool newValue)
        {
            // Same pattern as MatchRunning, applied to the pause tag.
            bool result = true;
            result = SetBool(_matchPaused, newValue);
            return result;
        }
        /// <summary>
        /// Sends a signal to the PLC to light the specific station fault
        /// </summary>
        /// <param name="alliance"></param>
        /// <param name="station"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public bool StationFault(AllianceType alliance, StationType station, bool newValue)
        {
            // Picks one of six fault tags from the alliance and station. A station outside
            // Station1 to Station3 falls through both switches, so the method writes nothing and
            // returns false.
            if (alliance == AllianceType.Red)
            {
                switch (station)
                {
                    case StationType.Station1: return SetBool(_redStation1Fault, newValue);
                    case StationType.Station2: return SetBool(_redStation2Fault, newValue);
                    case StationType.Station3: return SetBool(_redStation3Fault, newValue);
                }
            }
            // Reached for Blue, and also for Red with an unmapped station. In that second case the
            // Blue check fails and control falls to the final return false.
            if (alliance == AllianceType.Blue)
            {
                switch (station)
                {
                    case StationType.Station1: return SetBool(_blueStation1Fault, newValue);
                    case StationType.Station2: return SetBool(_blueStation2Fault, newValue);
                    case StationType.Station3: return SetBool(_blueStation3Fault, newValue);
                }
            }
            // Reached for any alliance value other than Red or Blue, or for any unmapped station.
            return false;
        }
        /// <summary>
        /// Sends a signal to the PLC to light the specific robot fault
        /// </summary>
        /// <param name="alliance"></param>
        /// <param name="station"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public bool RobotFault(AllianceType alliance, StationType station, bool newValue)
        {
            // Same selection as StationFault, applied to the robot fault tags. For example, Blue
            // with Station2 writes BLUE2_ROBOT_FAULT.
            if (alliance == AllianceType.Red)
            {
                switch (station)
                {
                    case StationType.Station1: return SetBool(_redRobot1Fault, newValue);
                    case StationType.Station2: return SetBool(_redRobot2Fault, newValue);
                    case StationType.Station3: return SetBool(_redRobot3Fault, newValue);
                }
            }
            if (alliance == AllianceType.Blue)
            {
                switch (station)
                {
                    case StationType.Station1: return SetBool(_blueRobot1Fault, newValue);
                    case StationType.Station2: return SetBool(_blueRobot2Fault, newValue);
                    case StationType.Station3: return SetBool(_blueRobot3Fault, newValue);
                }
            }
            // Reached for an unmapped alliance or station, and nothing is written.
            return false;
        }

        /// <summary>
        /// Sends a signal to the PLC to light the specific station light
        /// </summary>
        /// <param name="alliance"></param>
        /// <param name="station"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public bool StationLight(AllianceType alliance, StationType station, bool newValue)
        {
            // Steady-light variant of the alliance and station lookup. It returns the single
            // SetBool result or false when nothing matches.
            if (alliance == AllianceType.Red)
            {
                switch (station)
                {
                    case StationType.Station1: return SetBool(_redStation1Light, newValue);
                    case StationType.Station2: return SetBool(_redStation2Light, newValue);
                    case StationType.Station3: return SetBool(_redStation3Light, newValue);
                }
            }
            if (alliance == AllianceType.Blue)
            {
                switch (station)
                {
                    case StationType.Station1: return SetBool(_blueStation1Light, newValue);
                    case StationType.Station2: return SetBool(_blueStation2Light, newValue);
                    case StationType.Station3: return SetBool(_blueStation3Light, newValue);
                }
            }
            return false;
        }

        /// <summary>
        /// Sends a signal to the PLC to flash the specific station light fast
        /// </summary>
        /// <param name="alliance"></param>
        /// <param name="station"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public bool StationLightFast(AllianceType alliance, StationType station, bool newValue)
        {
            // Fast-flash variant. MatchReset uses it to show which stations have their E-stop
            // engaged.
            if (alliance == AllianceType.Red)
            {
                switch (station)
                {
                    case StationType.Station1: return SetBool(_redStation1LightFast, newValue);
                    case StationType.Station2: return SetBool(_redStation2LightFast, newValue);
                    case StationType.Station3: return SetBool(_redStation3LightFast, newValue);
                }
            }
            if (alliance == AllianceType.Blue)
            {
                switch (station)
                {
                    case StationType.Station1: return SetBool(_blueStation1LightFast, newValue);
                    case StationType.Station2: return SetBool(_blueStation2LightFast, newValue);
                    case StationType.Station3: return SetBool(_blueStation3LightFast, newValue);
                }
            }
            return false;
        }

        /// <summary>
        /// Sends a signal to the PLC to flash the specific station light slow
        /// </summary>
        /// <param name="alliance"></param>
        /// <param name="station"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public bool StationLightSlow(AllianceType alliance, StationType station, bool newValue)
        {
            // Slow-flash variant. MatchReset clears these for every station.
            if (alliance == AllianceType.Red)
            {
                switch (station)
                {
                    case StationType.Station1: return SetBool(_redStation1LightSlow, newValue);
                    case StationType.Station2: return SetBool(_redStation2LightSlow, newValue);
                    case StationType.Station3: return SetBool(_redStation3LightSlow, newValue);
                }
            }
            if (alliance == AllianceType.Blue)
            {
                switch (station)
                {
                    case StationType.Station1: return SetBool(_blueStation1LightSlow, newValue);
                    case StationType.Station2: return SetBool(_blueStation2LightSlow, newValue);
                    case StationType.Station3: return SetBool(_blueStation3LightSlow, newValue);
                }
            }
            return false;
        }
        /// <summary>
        /// Sends a signal to the PLC to do a match reset
        /// </summary>
        /// <returns></returns>
        public bool MatchReset(RALVIDOR.Contract.MatchInfo match)
        {
            // Steps for a reset: both sounds off, the three center-field lights set from the
            // match, then each station's lights set and its E-stop state republished, and the
            // reset flag raised last. The method returns false when the controller is not set up;
            // otherwise it returns true whatever the individual writes return.
            Sound(1, false);
            // These four writes run before the _initialized check below. Each one goes through
            // SetBool, which tries Initialize itself when the flag is false.
            Sound(2, false);
            // match must not be null, because its three light states are read here. Its MatchLight
            // uses MatchActiveLightState, while the two arena lights use ArenaLightState.
            CenterFieldGreenLight(match.MatchLight);
            CenterFieldBlueLight(match.BlueArenaLight);
            CenterFieldRedLight(match.RedArenaLight);
            // Rechecked because the writes above may have failed to initialize. The E-stop tag
            // reads below need the tags that InititalizeTags creates.
            if (!_initialized)
            {
                return false;
            }

            // Uses the tag's cached Value, not a new read. For example, if RED1_ESTOP last held
            // true, RED1_LIGHT_FAST is set true, the slow and steady lights are set false, and
            // Pressed=true is published.
            if ((bool)_redStation1EStop.Value)
            {
                StationLightFast(AllianceType.Red, StationType.Station1, true);
            }
            else
            {
                StationLightFast(AllianceType.Red, StationType.Station1, false);
            }
            StationLightSlow(AllianceType.Red, StationType.Station1, false);
            StationLight(AllianceType.Red, StationType.Station1, false);
            // Republishes the current E-stop state for this station so that subscribers
            // resynchronize on reset even when the tag did not change. The ternary yields the same
            // value as the cast.
            _eventAggregator.GetEvent<EStopChanged>().Publish(new Events.EStop() { Alliance = AllianceType.Red, Station = StationType.Station1, Pressed = ((bool)_redStation1EStop.Value) ? true : false });

            if ((bool)_redStation2EStop.Value)
            {
                StationLightFast(AllianceType.Red, StationType.Station2, true);
            }
            else
            {
                StationLightFast(AllianceType.Red, StationType.Station2, false);
            }
            StationLightSlow(AllianceType.Red, StationType.Station2, false);
            StationLight(AllianceType.Red, StationType.Station2, false);
            _eventAggregator.GetEvent<EStopChanged>().Publish(new Events.EStop() { Alliance = AllianceType.Red, Station = StationType.Station2, Pressed = ((bool)_redStation2EStop.Value) ? true : false });

            if ((bool)_redStation3EStop.Value)
            {
                StationLightFast(AllianceType.Red, StationType.Station3, true);
            }
            else
            {
                StationLightFast(AllianceType.Red, StationType.Station3, false);
            }
            StationLightSlow(AllianceType.Red, StationType.Station3, false);
            StationLight(AllianceType.Red, StationType.Station3, false);
            _eventAggregator.GetEvent<EStopChanged>().Publish(new Events.EStop() { Alliance = AllianceType.Red, Station = StationType.Station3, Pressed = ((bool)_redStation3EStop.Value) ? true : false });

            if ((bool)_blueStation1EStop.Value)
            {
                StationLightFast(AllianceType.Blue, StationType.Station1, true);
            }
            else
            {
                StationLightFast(AllianceType.Blue, StationType.Station1, false);
            }
            StationLightSlow(AllianceType.Blue, StationType.Station1, false);
            StationLight(AllianceType.Blue, StationType.Station1, false);
            _eventAggregator.GetEvent<EStopChanged>().Publish(new Events.EStop() { Alliance = AllianceType.Blue, Station = StationType.Station1, Pressed = ((bool)_blueStation1EStop.Value) ? true : false });

            if ((bool)_blueStation2EStop.Value)
            {
                StationLightFast(AllianceType.Blue, StationType.Station2, true);
            }
            else
            {
                StationLightFast(AllianceType.Blue, StationType.Station2, false);
            }
            StationLightSlow(AllianceType.Blue, StationType.Station2, false);
            StationLight(AllianceType.Blue, StationType.Station2, false);
            _eventAggregator.GetEvent<EStopChanged>().Publish(new Events.EStop() { Alliance = AllianceType.Blue, Station = StationType.Station2, Pressed = ((bool)_blueStation2EStop.Value) ? true : false });

            if ((bool)_blueStation3EStop.Value)
            {
                StationLightFast(AllianceType.Blue, StationType.Station3, true);
            }
            else
            {
                StationLightFast(AllianceType.Blue, StationType.Station3, false);
            }
            StationLightSlow(AllianceType.Blue, StationType.Station3, false);
            StationLight(AllianceType.Blue, StationType.Station3, false);
            _eventAggregator.GetEvent<EStopChanged>().Publish(new Events.EStop() { Alliance = AllianceType.Blue, Station = StationType.Station3, Pressed = ((bool)_blueStation3EStop.Value) ? true : false });

            // Raised only after every station is handled. Its return value is discarded, so
            // MatchReset still returns true.
            Reset(true);

            return true;
        }
        /// <summary>
        /// Sends a signal to the PLC to light the green center field pie light
        /// </summary>
        /// <param name="newLightState"></param>
        /// <returns></returns>
        public bool CenterFieldGreenLight(MatchActiveLightState newLightState)
        {
            // Each light state maps to a pair of writes on the steady tag and the fast tag: Off
            // gives false/false, Steady gives true/false, and Flash gives false/true. The two tags
            // are never left both true.
            bool result = true;
            switch (newLightState)
            {
                case MatchActiveLightState.Off:
                    // Both writes are attempted even when the first fails, and result becomes
                    // false if either fails. For example, a failed steady write followed by a
                    // successful fast write still returns false.
                    if (!SetBool(this._cfGreenLight, false))
                        result = false;
                    if (!SetBool(this._cfGreenLightFast, false))
                        result = false;
                    break;
                case MatchActiveLightState.Steady:
                    if (!SetBool(this._cfGreenLight, true))
                        result = false;
                    if (!SetBool(this._cfGreenLightFast, false))
                        result = false;
                    break;
                case MatchActiveLightState.Flash:
                    if (!SetBool(this._cfGreenLight, false))
                        result = false;
                    if (!SetBool(this._cfGreenLightFast, true))
                        result = false;
                    break;
            }
            // A state not listed in the switch writes nothing and returns true.
            return result;
        }
        /// <summary>
        /// Sends a signal to the PLC to light the red center field pie light
        /// </summary>
        /// <param name="newLightState"></param>
        /// <returns></returns>
        public bool CenterFieldRedLight(ArenaLightState newLightState)
        {
            // Same pairing as the green light, but keyed by ArenaLightState. Flash writes
            // CF_RED_LIGHT false and CF_RED_LIGHT_FAST true.
            bool result = true;
            switch (newLightState)
            {
                case ArenaLightState.Off:
                    if (!SetBool(this._cfRedLight, false))
                        result = false;
                    if (!SetBool(this._cfRedLightFast, false))
                        result = false;
                    break;
                case ArenaLightState.Steady:
                    if (!SetBool(this._cfRedLight, true))
                        result = false;
                    if (!SetBool(this._cfRedLightFast, false))
                        result = false;
                    break;
                case ArenaLightState.Flash:
                    if (!SetBool(this._cfRedLight, false))
                        result = false;
                    if (!SetBool(this._cfRedLightFast, true))
                        result = false;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Sends a signal to the PLC to light the blue center field pie light
        /// </summary>
        /// <param name="newLightState"></param>
        /// <returns></returns>
        public bool CenterFieldBlueLight(ArenaLightState newLightState)
        {
            // Blue counterpart of CenterFieldRedLight, using the CF_BLUE_LIGHT and
            // CF_BLUE_LIGHT_FAST tags.
            bool result = true;
            switch (newLightState)
            {
                case ArenaLightState.Off:
                    if (!SetBool(this._cfBlueLight, false))
                        result = false;
                    if (!SetBool(this._cfBlueLightFast, false))
                        result = false;
                    break;
                case ArenaLightState.Steady:
                    if (!SetBool(this._cfBlueLight, true))
                        result = false;
                    if (!SetBool(this._cfBlueLightFast, false))
                        result = false;
                    break;
                case ArenaLightState.Flash:
                    if (!SetBool(this._cfBlueLight, false))
                        result = false;
                    if (!SetBool(this._cfBlueLightFast, true))
                        result = false;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Currently not used
        /// </summary>
        /// <param name="spare"></param>
        /// <returns></returns>
        public bool SpareSCCE(int spare)
        {
            // spare selects a pair of aux outputs: 0 turns both off, 1 turns on only red, and 2
            // turns on only blue. Any other value writes nothing and returns true.
            bool result = true;
            switch (spare)
            {
                case 0:
                    if (!SetBool(this._auxBlue, false))
                        result = false;
                    if (!SetBool(this._auxRed, false))
                        result = false;
                    break;
                case 1:
                    if (!SetBool(this._auxBlue, false))
                        result = false;
                    if (!SetBool(this._auxRed, true))
                        result = false;
                    break;
                case 2:
                    if (!SetBool(this._auxBlue, true))
                        result = false;
                    if (!SetBool(this._auxRed, false))
                        result = false;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Sends a signal to the PLC to stop all goal scoring LED's
        /// </summary>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public bool FieldReset(bool newValue)
        {
            // When the reset is raised, both score lights are cleared first. Their write results
            // are ignored, so the return value reflects only the field-reset write.
            if (newValue)
            {
                SetBool(this._redScoreLightOn, false);
                SetBool(this._blueScoreLightOn, false);
            }
            return SetBool(this._fieldReset, newValue);
        }
        /// <summary>
        /// Sends a signal to the PLC to do a reset
        /// </summary>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public bool Reset(bool newValue)
        {          
            // MatchReset calls this with true as its last step.
            return SetBool(this._reset, newValue);
            
        }

        /// <summary>
        /// Sends a signal to the PLC to flag the alliances goal LED's for scoring
        /// </summary>
        /// <param name="alliance"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public bool ScoreLight(AllianceType alliance, bool newValue)
        {
            // Any alliance other than Red or Blue writes nothing and returns false.
            if (alliance == AllianceType.Red)
            {
                return SetBool(_redScoreLightOn, newValue);
            }
            else if (alliance == AllianceType.Blue)
            {
                return SetBool(this._blueScoreLightOn, newValue);
            }
            return false;
        }
        /// <summary>
        /// Currently not used
        /// </summary>
        /// <param name="spare"></param>
        /// <returns></returns>
        public bool SpareScore(int spare)
        {
            // Same 0/1/2 encoding as SpareSCCE, applied to the aux score tags. For example, 2
            // writes AUX_Red_Score false and AUX_Blue_Score true.
            bool result = true;
            switch (spare)
            {
                case 0: 
                    if (!SetBool(this._auxRedScore, false)) 
                        result = false;
                    if (!SetBool(this._auxBlueScore, false))
                        result = false;
                    break;
                case 1:
                    if (!SetBool(this._auxRedScore, true))
                        result = false;
                    if (!SetBool(this._auxBlueScore, false))
                        result = false;
                    break;
                case 2:
                    if (!SetBool(this._auxRedScore, false))
                        result = false;
                    if (!SetBool(this._auxBlueScore, true))
                        result = false;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Sets a PLC Tag(alias) that operates like a boolean.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="currentValue"></param>
        /// <returns></returns>
        private bool SetBool(Logix.Tag tag, bool currentValue)
        {
            // Every public output method funnels through here. It records the write's outcome and
            // never throws on a nonzero write code.
            int iRet = 0;
            // Lazily brings the controller up on first use. If Initialize fails, nothing is
            // written and false is returned. An ApplicationException from InititalizeTags passes
            // through Initialize and out of this method to the caller.
            if (!_initialized && !Initialize())
            {
                return false;
            }
            // Cleared on every call, so a successful write erases an earlier error message.
            _errorMessage = "";
            bool result = true;
            // The value is stored on the Tag object first, and WriteTag then sends that stored
            // value. A nonzero return is a failure.
            tag.Value = currentValue;
            iRet = _plcController.WriteTag(tag);
            if (iRet != 0)
            {
                result = false;
                // The message uses the tag's own ErrorCode and ErrorString, not the controller's.
                // The controller fields are used by GetErrorMessage instead.
                _errorMessage = string.Format("Write Error on PLC Tag ({0}) Error Code: {1} Error Message: {2} ",
                      tag.Name, tag.ErrorCode, tag.ErrorString);
                _logger.Log(_errorMessage, Microsoft.Practices.Composite.Logging.Category.Exception, Microsoft.Practices.Composite.Logging.Priority.High);
            }
            return result;
        }
        /// <summary>
        /// This method creates the localized instances of all PLC Alias tags needed by the service
        /// </summary>
        private void InititalizeTags()
        {
            // Must run after a successful Connect, because every tag is bound to _plcController.
            // Any failure inside this block is logged and rethrown as an ApplicationException.
            try
            {
                //Create the instances of the Tags
                _estopTagGroup = new Logix.TagGroup(_plcController);

                // The string is the tag name on the controller, and the ATOMIC value is the data
                // type the handlers later cast to.
                _redStation1EStop = new Logix.Tag(_plcController, "RED1_ESTOP", Logix.Tag.ATOMIC.BOOL);
                _redStation2EStop = new Logix.Tag(_plcController, "RED2_ESTOP", Logix.Tag.ATOMIC.BOOL);
                _redStation3EStop = new Logix.Tag(_plcController, "RED3_ESTOP", Logix.Tag.ATOMIC.BOOL);

                _blueStation1EStop = new Logix.Tag(_plcController, "BLUE1_ESTOP", Logix.Tag.ATOMIC.BOOL);
                _blueStation2EStop = new Logix.Tag(_plcController, "BLUE2_ESTOP", Logix.Tag.ATOMIC.BOOL);
                _blueStation3EStop = new Logix.Tag(_plcController, "BLUE3_ESTOP", Logix.Tag.ATOMIC.BOOL);

                _redStation1Light = new Logix.Tag(_plcController, "RED1_LIGHT", Logix.Tag.ATOMIC.BOOL);
                _redStation2Light = new Logix.Tag(_plcController, "RED2_LIGHT", Logix.Tag.ATOMIC.BOOL);
                _redStation3Light = new Logix.Tag(_plcController, "RED3_LIGHT", Logix.Tag.ATOMIC.BOOL);

                _blueStation1Light = new Logix.Tag(_plcController, "BLUE1_LIGHT", Logix.Tag.ATOMIC.BOOL);
                _blueStation2Light = new Logix.Tag(_plcController, "BLUE2_LIGHT", Logix.Tag.ATOMIC.BOOL);
                _blueStation3Light = new Logix.Tag(_plcController, "BLUE3_LIGHT", Logix.Tag.ATOMIC.BOOL);

                _redStation1LightSlow = new Logix.Tag(_plcController, "RED1_LIGHT_SLOW", Logix.Tag.ATOMIC.BOOL);
                _redStation2LightSlow = new Logix.Tag(_plcController, "RED2_LIGHT_SLOW", Logix.Tag.ATOMIC.BOOL);
                _redStation3LightSlow = new Logix.Tag(_plcController, "RED3_LIGHT_SLOW", Logix.Tag.ATOMIC.BOOL);

                _blueStation1LightSlow = new Logix.Tag(_plcController, "BLUE1_LIGHT_SLOW", Logix.Tag.ATOMIC.BOOL);
                _blueStation2LightSlow = new Logix.Tag(_plcController, "BLUE2_LIGHT_SLOW", Logix.Tag.ATOMIC.BOOL);
                _blueStation3LightSlow = new Logix.Tag(_plcController, "BLUE3_LIGHT_SLOW", Logix.Tag.ATOMIC.BOOL);

                _redStation1LightFast = new Logix.Tag(_plcController, "RED1_LIGHT_FAST", Logix.Tag.ATOMIC.BOOL);
                _redStation2LightFast = new Logix.Tag(_plcController, "RED2_LIGHT_FAST", Logix.Tag.ATOMIC.BOOL);
                _redStation3LightFast = new Logix.Tag(_plcController, "RED3_LIGHT_FAST", Logix.Tag.ATOMIC.BOOL);

                _blueStation1LightFast = new Logix.Tag(_plcController, "BLUE1_LIGHT_FAST", Logix.Tag.ATOMIC.BOOL);
                _blueStation2LightFast = new Logix.Tag(_plcController, "BLUE2_LIGHT_FAST", Logix.Tag.ATOMIC.BOOL);
                _blueStation3LightFast = new Logix.Tag(_plcController, "BLUE3_LIGHT_FAST", Logix.Tag.ATOMIC.BOOL);

                _cfRedLight = new Logix.Tag(_plcController, "CF_RED_LIGHT", Logix.Tag.ATOMIC.BOOL);
                _cfRedLightFast = new Logix.Tag(_plcController, "CF_RED_LIGHT_FAST", Logix.Tag.ATOMIC.BOOL);
                _cfBlueLight = new Logix.Tag(_plcController, "CF_BLUE_LIGHT", Logix.Tag.ATOMIC.BOOL);
                _cfBlueLightFast = new Logix.Tag(_plcController, "CF_BLUE_LIGHT_FAST", Logix.Tag.ATOMIC.BOOL);
                _cfGreenLight = new Logix.Tag(_plcController, "CF_GREEN_LIGHT", Logix.Tag.ATOMIC.BOOL);
                _cfGreenLightFast = new Logix.Tag(_plcController, "CF_GREEN_LIGHT_FAST", Logix.Tag.ATOMIC.BOOL);

                _sound1 = new Logix.Tag(_plcController, "STATUS_SOUND_1", Logix.Tag.ATOMIC.BOOL);
                _sound2 = new Logix.Tag(_plcController, "STATUS_SOUND_2", Logix.Tag.ATOMIC.BOOL);

                _blueIOIsOk = new Logix.Tag(_plcController, "BLUE_IO_OK", Logix.Tag.ATOMIC.BOOL);
                _redIOIsOk = new Logix.Tag(_plcController, "RED_IO_OK", Logix.Tag.ATOMIC.BOOL);
                _asIOIsOk = new Logix.Tag(_plcController, "AS_IO_OK", Logix.Tag.ATOMIC.BOOL);
                _auxIOIsOk = new Logix.Tag(_plcController, "AUX_IO_OK", Logix.Tag.ATOMIC.BOOL);

                _reset = new Logix.Tag(_plcController, "RESET", Logix.Tag.ATOMIC.BOOL);
                _auxBlue = new Logix.Tag(_plcController, "AUX_BLUE", Logix.Tag.ATOMIC.BOOL);
                _auxRed = new Logix.Tag(_plcController, "AUX_RED", Logix.Tag.ATOMIC.BOOL);

                _heartbeat = new Logix.Tag(_plcController, "heartbeat", Logix.Tag.ATOMIC.BOOL);

                _blueStation1Fault = new Logix.Tag(_plcController, "BLUE1_STATION_FAULT", Logix.Tag.ATOMIC.BOOL);
                _blueStation2Fault = new Logix.Tag(_plcController, "BLUE2_STATION_FAULT", Logix.Tag.ATOMIC.BOOL);
                _blueStation3Fault = new Logix.Tag(_plcController, "BLUE3_STATION_FAULT", Logix.Tag.ATOMIC.BOOL);

                _redStation1Fault = new Logix.Tag(_plcController, "RED1_STATION_FAULT", Logix.Tag.ATOMIC.BOOL);
                _redStation2Fault = new Logix.Tag(_plcController, "RED2_STATION_FAULT", Logix.Tag.ATOMIC.BOOL);
                _redStation3Fault = new Logix.Tag(_plcController, "RED3_STATION_FAULT", Logix.Tag.ATOMIC.BOOL);

                _matchRunning = new Logix.Tag(_plcController, "MATCH_RUNNING", Logix.Tag.ATOMIC.BOOL);
                _matchPaused = new Logix.Tag(_plcController, "MATCH_PAUSE", Logix.Tag.ATOMIC.BOOL);
                _fieldReset = new Logix.Tag(_plcController, "FIELD_RESET", Logix.Tag.ATOMIC.BOOL);

                _blueRobot1Fault = new Logix.Tag(_plcController, "BLUE1_ROBOT_FAULT", Logix.Tag.ATOMIC.BOOL);
                _blueRobot2Fault = new Logix.Tag(_plcController, "BLUE2_ROBOT_FAULT", Logix.Tag.ATOMIC.BOOL);
                _blueRobot3Fault = new Logix.Tag(_plcController, "BLUE3_ROBOT_FAULT", Logix.Tag.ATOMIC.BOOL);

                _redRobot1Fault = new Logix.Tag(_plcController, "RED1_ROBOT_FAULT", Logix.Tag.ATOMIC.BOOL);
                _redRobot2Fault = new Logix.Tag(_plcController, "RED2_ROBOT_FAULT", Logix.Tag.ATOMIC.BOOL);
                _redRobot3Fault = new Logix.Tag(_plcController, "RED3_ROBOT_FAULT", Logix.Tag.ATOMIC.BOOL);

                _redScoringIOIsOk = new Logix.Tag(_plcController, "RED_SCORING_IO_OK", Logix.Tag.ATOMIC.BOOL);
                _blueScoringIOIsOk = new Logix.Tag(_plcController, "BLUE_SCORING_IO_OK", Logix.Tag.ATOMIC.BOOL);
                _auxScoringIOIsOk = new Logix.Tag(_plcController, "AUX_SCORING_IO_OK", Logix.Tag.ATOMIC.BOOL);

                _blueScoreLightOn = new Logix.Tag(_plcController, "BLUE_SCORE_LIGHT_ON", Logix.Tag.ATOMIC.BOOL);
                _redScoreLightOn = new Logix.Tag(_plcController, "RED_SCORE_LIGHT_ON", Logix.Tag.ATOMIC.BOOL);
                _auxRedScore = new Logix.Tag(_plcController, "AUX_Red_Score", Logix.Tag.ATOMIC.BOOL);
                _auxBlueScore = new Logix.Tag(_plcController, "AUX_Blue_Score", Logix.Tag.ATOMIC.BOOL);

                // DINT tags. Their handlers cast the changed value to int rather than bool.
                _blueTeamGoal = new Logix.Tag(_plcController, "BLUE_TEAM_GOAL", Logix.Tag.ATOMIC.DINT);
                _blueTeamPenalty = new Logix.Tag(_plcController, "BLUE_TEAM_PENALTY", Logix.Tag.ATOMIC.DINT);
                _redTeamGoal = new Logix.Tag(_plcController, "RED_TEAM_GOAL", Logix.Tag.ATOMIC.DINT);
                _redTeamPenalty = new Logix.Tag(_plcController, "RED_TEAM_PENALTY", Logix.Tag.ATOMIC.DINT);

                //Set up the PLC Callbacks
                _redStation1EStop.Changed += new EventHandler(_redStation1EStop_Changed);
                // Handlers are attached before the initial reads further down, so changes seen
                // during those reads can reach these handlers.
                _redStation2EStop.Changed += new EventHandler(_redStation2EStop_Changed);
                _redStation3EStop.Changed += new EventHandler(_redStation3EStop_Changed);

                _blueStation1EStop.Changed += new EventHandler(_blueStation1EStop_Changed);
                _blueStation2EStop.Changed += new EventHandler(_blueStation2EStop_Changed);
                _blueStation3EStop.Changed += new EventHandler(_blueStation3EStop_Changed);

                _blueIOIsOk.Changed +=new EventHandler(_blueIOIsOk_Changed);
                _redIOIsOk.Changed +=new EventHandler(_redIOIsOk_Changed);
                _asIOIsOk.Changed += new EventHandler(_asIOIsOk_Changed);
                _auxIOIsOk.Changed += new EventHandler(_auxIOIsOk_Changed);

                // The four goal and penalty handlers publish PLCScoreStatusChanged, while the IO,
                // scoring IO and heartbeat handlers publish PLCIOStatusChanged.
                _heartbeat.Changed += new EventHandler(_heartbeat_Changed);
                _blueTeamGoal.Changed += new EventHandler(_blueTeamGoal_Changed);
                _blueTeamPenalty.Changed += new EventHandler(_blueTeamPenalty_Changed);
                _redTeamGoal.Changed += new EventHandler(_redTeamGoal_Changed);
                _redTeamPenalty.Changed += new EventHandler(_redTeamPenalty_Changed);
                _redScoringIOIsOk.Changed += new EventHandler(_redScoringIOIsOk_Changed);
                _blueScoringIOIsOk.Changed += new EventHandler(_blueScoringIOIsOk_Changed);
                _auxScoringIOIsOk.Changed += new EventHandler(_auxScoringIOIsOk_Changed);


                //Add the Tags to the always monitored Tag group
                _estopTagGroup.AddTag(_blueStation1EStop);
                // Output tags are not added to the group. Only these 18 inputs are refreshed by
                // CheckEStop's GroupRead.
                _estopTagGroup.AddTag(_blueStation2EStop);
                _estopTagGroup.AddTag(_blueStation3EStop);
                _estopTagGroup.AddTag(_redStation1EStop);
                _estopTagGroup.AddTag(_redStation2EStop);
                _estopTagGroup.AddTag(_redStation3EStop);
                _estopTagGroup.AddTag(_blueIOIsOk);
                _estopTagGroup.AddTag(_redIOIsOk);
                _estopTagGroup.AddTag(_asIOIsOk);
                _estopTagGroup.AddTag(_auxIOIsOk);
                _estopTagGroup.AddTag(_heartbeat);

                _estopTagGroup.AddTag(_blueTeamGoal);
                _estopTagGroup.AddTag(_blueTeamPenalty);
                _estopTagGroup.AddTag(_redTeamGoal);
                _estopTagGroup.AddTag(_redTeamPenalty);

                _estopTagGroup.AddTag(_redScoringIOIsOk);
                _estopTagGroup.AddTag(_blueScoringIOIsOk);
                _estopTagGroup.AddTag(_auxScoringIOIsOk);


                //Read the current value of each tags
                _plcController.ReadTag(_blueStation1EStop);
                // Primes each input tag's Value, so that MatchReset and the publications below
                // have a current value before any group read.
                _plcController.ReadTag(_blueStation2EStop);
                _plcController.ReadTag(_blueStation3EStop);
                _plcController.ReadTag(_redStation1EStop);
                _plcController.ReadTag(_redStation2EStop);
                _plcController.ReadTag(_redStation3EStop);
                _plcController.ReadTag(_blueIOIsOk);
                _plcController.ReadTag(_redIOIsOk);
                _plcController.ReadTag(_asIOIsOk);
                _plcController.ReadTag(_auxIOIsOk);
                _plcController.ReadTag(_redScoringIOIsOk);
                _plcController.ReadTag(_blueScoringIOIsOk);
                _plcController.ReadTag(_auxScoringIOIsOk);

                _plcController.ReadTag(_heartbeat);

                _plcController.ReadTag(_blueTeamGoal);
                _plcController.ReadTag(_blueTeamPenalty);
                _plcController.ReadTag(_redTeamGoal);
                _plcController.ReadTag(_redTeamPenalty);

                //Set the IO states
                _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.IO_TYPE_AS, IsOk = (bool)_asIOIsOk.Value });
                // Sends the first IO states without waiting for a change. A null Value would make
                // these casts throw, and the catch below would wrap the error.
                _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.IO_TYPE_AUX, IsOk = (bool)_auxIOIsOk.Value });
                _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.IO_TYPE_BLUE, IsOk = (bool)_blueIOIsOk.Value });
                _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.IO_TYPE_RED, IsOk = (bool)_redIOIsOk.Value });

                _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.SCORE_IO_TYPE_RED, IsOk = (bool)_redScoringIOIsOk.Value });
                // The scoring IO types are published under the SCORE_IO_TYPE_* constants, the same
                // ones their Changed handlers use.
                _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.SCORE_IO_TYPE_BLUE, IsOk = (bool)_blueScoringIOIsOk.Value });
                _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.SCORE_IO_TYPE_AUX, IsOk = (bool)_auxScoringIOIsOk.Value });

            }
            catch(Exception eX)
            {
                // The controller's error string is appended only when its ErrorCode is nonzero.
                // The original exception's message goes into the log and is kept as the inner
                // exception.
                string msg = "Unable to initialize the PLC Tags";
                if (_plcController.ErrorCode != 0)
                {
                    msg += ": Controller Error MSG: " + _plcController.ErrorString; 
                }
                _logger.Log(msg + " " +  eX.Message, Microsoft.Practices.Composite.Logging.Category.Exception, Microsoft.Practices.Composite.Logging.Priority.High);
                // Initialize does not catch this exception, so _initialized stays false and the
                // exception reaches Initialize's caller.
                throw new ApplicationException(msg, eX);
            }
        }

        

        /// <summary>
        /// The sender and e are cast to the Logix types that this library passes to Changed
        /// handlers. A null value is logged and dropped, and nothing is published.
        /// </summary>
        void _redTeamPenalty_Changed(object sender, EventArgs e)
        {
            int currentValue = 0;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Red Team Penalty TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            // The DINT value is unboxed as int and published as NumericValue under
            // IO_TYPE_RED_TEAM_PENALTY.
            currentValue = (int)currentEvent.Value;
            _logger.Log("Red Team Penalty TAG value: " + currentValue.ToString(), Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low);
            int priorValue = (currentEvent.PreValue != null) ? (int)currentEvent.PreValue : 0;
            _eventAggregator.GetEvent<PLCScoreStatusChanged>().Publish(new RALVIDOR.Contract.PLCScoreStatus() { IOType = PLCScoreStatus.IO_TYPE_RED_TEAM_PENALTY, NumericValue = currentValue });
        }

        /// <summary>
        /// Blue counterpart of the red penalty handler, published under IO_TYPE_BLUE_TEAM_PENALTY.
        /// </summary>
        void _blueTeamPenalty_Changed(object sender, EventArgs e)
        {
            int currentValue = 0;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Blue Team Penalty TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            currentValue = (int)currentEvent.Value;
            _logger.Log("Blue Team Penalty TAG value: " + currentValue.ToString(), Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low);
            int priorValue = (currentEvent.PreValue != null) ? (int)currentEvent.PreValue : 0;
            _eventAggregator.GetEvent<PLCScoreStatusChanged>().Publish(new RALVIDOR.Contract.PLCScoreStatus() { IOType = PLCScoreStatus.IO_TYPE_BLUE_TEAM_PENALTY, NumericValue = currentValue });
        }

        /// <summary>
        /// Publishes the red goal counter under IO_TYPE_RED_TEAM_GOAL, after the same null check
        /// and int cast as the penalty handlers.
        /// </summary>
        void _redTeamGoal_Changed(object sender, EventArgs e)
        {
            int currentValue = 0;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Red Team Goal TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            currentValue = (int)currentEvent.Value;
            _logger.Log("Red Team Goal TAG value: " + currentValue.ToString(), Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low);
            int priorValue = (currentEvent.PreValue != null) ? (int)currentEvent.PreValue : 0;
            _eventAggregator.GetEvent<PLCScoreStatusChanged>().Publish(new RALVIDOR.Contract.PLCScoreStatus() { IOType = PLCScoreStatus.IO_TYPE_RED_TEAM_GOAL, NumericValue =  currentValue });
        }

        /// <summary>
        /// Publishes the blue goal counter under IO_TYPE_BLUE_TEAM_GOAL.
        /// </summary>
        void _blueTeamGoal_Changed(object sender, EventArgs e)
        {
            int currentValue = 0;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Blue Team Goal TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            currentValue = (int)currentEvent.Value;
            _logger.Log("Blue Team Goal TAG value: " + currentValue.ToString(), Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low);
            int priorValue = (currentEvent.PreValue != null) ? (int)currentEvent.PreValue : 0;
            _eventAggregator.GetEvent<PLCScoreStatusChanged>().Publish(new RALVIDOR.Contract.PLCScoreStatus() { IOType = PLCScoreStatus.IO_TYPE_BLUE_TEAM_GOAL, NumericValue = currentValue });
        }
        /// <summary>
        /// Callback to watch the PLC's Heartbeat
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _heartbeat_Changed(object sender, EventArgs e)
        {
            bool currentValue = false;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Heartbeat TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            // IsOk carries the raw heartbeat bit, so subscribers see each change of the bit as a
            // status update, including changes to false.
            currentValue = (bool)currentEvent.Value;
            _logger.Log("Heartbeat TAG value: " + currentValue.ToString(), Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low);
            bool priorValue = (currentEvent.PreValue != null) ? (bool)currentEvent.PreValue : false;
            _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.IO_TYPE_HEARTBEAT, IsOk = currentValue });
        }
       /// <summary>
       /// Callback to watch the Aux PLC IO
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        void _auxIOIsOk_Changed(object sender, EventArgs e)
        {
            bool currentValue = false;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Aux IO Is Ok TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            currentValue = (bool)currentEvent.Value;
            // Only a false value is logged, as a high-priority warning. Both true and false are
            // published.
            if (!currentValue)
            {
                _logger.Log("Aux IO went low", Microsoft.Practices.Composite.Logging.Category.Warn, Microsoft.Practices.Composite.Logging.Priority.High);                
            }
            bool priorValue = (currentEvent.PreValue != null) ? (bool)currentEvent.PreValue : false;
            _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.IO_TYPE_AUX, IsOk = currentValue });
        }
        /// <summary>
        /// Callback for watching the AS IO
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _asIOIsOk_Changed(object sender, EventArgs e)
        {
            bool currentValue = false;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("As IO Is Ok TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            currentValue = (bool)currentEvent.Value;
            // Same pattern as the aux handler. The AS IO going false is logged as a warning before
            // the status is published.
            if (!currentValue)
            {
                _logger.Log("AS IO went low", Microsoft.Practices.Composite.Logging.Category.Warn, Microsoft.Practices.Composite.Logging.Priority.High);
            }
            bool priorValue = (currentEvent.PreValue != null) ? (bool)currentEvent.PreValue : false;
            _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.IO_TYPE_AS, IsOk = currentValue });
        }
        /// <summary>
        /// Callback to watch the Red PLC IO
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _redIOIsOk_Changed(object sender, EventArgs e)
        {
            bool currentValue = false;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Red IO Is Ok TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            currentValue = (bool)currentEvent.Value;
            // Publishes IO_TYPE_RED with the new value after warning on false.
            if (!currentValue)
            {
                _logger.Log("Red IO went low", Microsoft.Practices.Composite.Logging.Category.Warn, Microsoft.Practices.Composite.Logging.Priority.High);
            }
            bool priorValue = (currentEvent.PreValue != null) ? (bool)currentEvent.PreValue : false;
            _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.IO_TYPE_RED, IsOk = currentValue });
        }
        /// <summary>
        /// Callback to watch the Blue PLC IO
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _blueIOIsOk_Changed(object sender, EventArgs e)
        {
            bool currentValue = false;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Blue IO Is Ok TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            currentValue = (bool)currentEvent.Value;
            // Publishes IO_TYPE_BLUE with the new value after warning on false.
            if (!currentValue)
            {
                _logger.Log("Blue IO went low", Microsoft.Practices.Composite.Logging.Category.Warn, Microsoft.Practices.Composite.Logging.Priority.High);
            }
            bool priorValue = (currentEvent.PreValue != null) ? (bool)currentEvent.PreValue : false;
            _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.IO_TYPE_BLUE, IsOk = currentValue });
        }

        void _auxScoringIOIsOk_Changed(object sender, EventArgs e)
        {
            bool currentValue = false;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Aux Scoring IO Is Ok TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            // Scoring IO handlers follow the same warn-on-false and publish pattern but use the
            // SCORE_IO_TYPE_* constants.
            currentValue = (bool)currentEvent.Value;
            if (!currentValue)
            {
                _logger.Log("Aux Scoring IO went low", Microsoft.Practices.Composite.Logging.Category.Warn, Microsoft.Practices.Composite.Logging.Priority.High);
            }
            bool priorValue = (currentEvent.PreValue != null) ? (bool)currentEvent.PreValue : false;
            _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.SCORE_IO_TYPE_AUX, IsOk = currentValue });
        }

        void _blueScoringIOIsOk_Changed(object sender, EventArgs e)
        {
            bool currentValue = false;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Blue Scoring IO Is Ok TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            // Blue scoring IO: warns on false, then publishes SCORE_IO_TYPE_BLUE.
            currentValue = (bool)currentEvent.Value;
            if (!currentValue)
            {
                _logger.Log("Blue Scoring IO went low", Microsoft.Practices.Composite.Logging.Category.Warn, Microsoft.Practices.Composite.Logging.Priority.High);
            }
            bool priorValue = (currentEvent.PreValue != null) ? (bool)currentEvent.PreValue : false;
            _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.SCORE_IO_TYPE_BLUE, IsOk = currentValue });
        }

        void _redScoringIOIsOk_Changed(object sender, EventArgs e)
        {
            bool currentValue = false;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Red Scoring IO Is Ok TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            // Red scoring IO: warns on false, then publishes SCORE_IO_TYPE_RED.
            currentValue = (bool)currentEvent.Value;
            if (!currentValue)
            {
                _logger.Log("Red Scoring IO went low", Microsoft.Practices.Composite.Logging.Category.Warn, Microsoft.Practices.Composite.Logging.Priority.High);
            }
            bool priorValue = (currentEvent.PreValue != null) ? (bool)currentEvent.PreValue : false;
            _eventAggregator.GetEvent<PLCIOStatusChanged>().Publish(new RALVIDOR.Contract.PLCIOStatus() { IOType = PLCIOStatus.SCORE_IO_TYPE_RED, IsOk = currentValue });
        }

        /// <summary>
        /// Callback to watch the Blue 3 EStop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
       void _blueStation3EStop_Changed(object sender, EventArgs e)
        {
            bool currentValue = false;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Blue Team 3 EStop TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            // Pressed is the new tag value, so true is published as pressed and false as released.
            // Every non-null change is logged at low priority.
            currentValue = (bool)currentEvent.Value;
            _logger.Log("Blue Team 3 EStop TAG value: " + currentValue.ToString(), Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low);
            bool priorValue = (currentEvent.PreValue != null) ? (bool)currentEvent.PreValue : false;
            _eventAggregator.GetEvent<EStopChanged>().Publish(new Events.EStop() { Alliance = AllianceType.Blue, Station = StationType.Station3, Pressed = currentValue });
        }

       /// <summary>
       /// Callback to watch the Blue 2 EStop
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
       void _blueStation2EStop_Changed(object sender, EventArgs e)
        {
            bool currentValue = false;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Blue Team 2 EStop TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            // Same handling for the Blue 2 E-stop.
            currentValue = (bool)currentEvent.Value;
            _logger.Log("Blue Team 2 EStop TAG value: " + currentValue.ToString(), Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low);
            bool priorValue = (currentEvent.PreValue != null) ? (bool)currentEvent.PreValue : false;
            _eventAggregator.GetEvent<EStopChanged>().Publish(new Events.EStop() { Alliance = AllianceType.Blue, Station = StationType.Station2, Pressed = currentValue });
        }

        /// <summary>
        /// Callback to watch the Blue 1 EStop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _blueStation1EStop_Changed(object sender, EventArgs e)
        {
            bool currentValue = false;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Blue Team 1 EStop TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            // Same handling for the Blue 1 E-stop.
            currentValue = (bool)currentEvent.Value;
            _logger.Log("Blue Team 1 EStop TAG value: " + currentValue.ToString(), Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low);
            bool priorValue = (currentEvent.PreValue != null) ? (bool)currentEvent.PreValue : false;
            _eventAggregator.GetEvent<EStopChanged>().Publish(new Events.EStop() { Alliance = AllianceType.Blue, Station = StationType.Station1, Pressed = currentValue });
        }

        /// <summary>
        /// Callback to watch the Red 3 EStop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _redStation3EStop_Changed(object sender, EventArgs e)
        {
            bool currentValue = false;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Red Team 3 EStop TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            // Same handling for the Red 3 E-stop, published with Alliance Red.
            currentValue = (bool)currentEvent.Value;
            _logger.Log("Red Team 3 EStop TAG value: " + currentValue.ToString(), Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low);
            bool priorValue = (currentEvent.PreValue != null) ? (bool)currentEvent.PreValue : false;
            _eventAggregator.GetEvent<EStopChanged>().Publish(new Events.EStop() { Alliance = AllianceType.Red, Station = StationType.Station3, Pressed = currentValue });
        }

        /// <summary>
        /// Callback to watch the Red 2 EStop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
      void _redStation2EStop_Changed(object sender, EventArgs e)
        {
            bool currentValue = false;
            Logix.Tag callbackTag = (Logix.Tag)sender;
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Red Team 2 EStop TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            // Same handling for the Red 2 E-stop.
            currentValue = (bool)currentEvent.Value;
            _logger.Log("Red Team 2 EStop TAG value: " + currentValue.ToString(), Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low);
            bool priorValue = (currentEvent.PreValue != null) ? (bool)currentEvent.PreValue : false;
            _eventAggregator.GetEvent<EStopChanged>().Publish(new Events.EStop() { Alliance = AllianceType.Red, Station = StationType.Station2, Pressed = currentValue });
        }

        /// <summary>
        /// Callback to watch the Red 1 EStop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _redStation1EStop_Changed(object sender, EventArgs e)
        {
            bool currentValue = false;
            Logix.Tag callbackTag = (Logix.Tag)sender;   
            Logix.DataChangeEventArgs currentEvent = (Logix.DataChangeEventArgs)e;
            if (currentEvent.Value == null) { _logger.Log("Red Team 1 EStop TAG value was null so it is being ignored", Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low); return; }
            // Same handling for the Red 1 E-stop. MatchReset publishes the same event shape from
            // the cached value.
            currentValue = (bool)currentEvent.Value;
            _logger.Log("Red Team 1 EStop TAG value: " + currentValue.ToString(), Microsoft.Practices.Composite.Logging.Category.Info, Microsoft.Practices.Composite.Logging.Priority.Low);
            bool priorValue = (currentEvent.PreValue != null) ? (bool)currentEvent.PreValue : false;            
            _eventAggregator.GetEvent<EStopChanged>().Publish(new Events.EStop() { Alliance = AllianceType.Red,  Station = StationType.Station1, Pressed = currentValue }); 
        }
        
        /// <summary>
        /// Method for accessing the PLC and determining if a specific tag has been loaded and can be used 
        /// </summary>
        /// <param name="tag"></param>
        private int ReadTag(Logix.Tag tag)
        {
            // The quality code, not the read's return value, decides the outcome: a quality of
            // 0xc0 returns 0, and anything else returns 1.
            int IRet = _plcController.ReadTag(tag);
            if (tag.QualityCode == 0xc0)
            {
                _logger.Log("PLC tag (" + tag.Name + ") found", Microsoft.Practices.Composite.Logging.Category.Debug, Microsoft.Practices.Composite.Logging.Priority.None);
            }
            else
            {
                // When the quality is not 0xc0, a nonzero read result logs the detailed tag and
                // controller error. A zero result logs a quality error with the controller's
                // current code instead.
                if (IRet != 0)
                {

                    WriteErrorMessage(_plcController, tag);                   
                }
                else
                {
                    _logger.Log("Qual Error on PLC tag (" + tag.Name + ") is not available: PLC Error Code: " + _plcController.ErrorCode + " : " + _plcController.ErrorString, Microsoft.Practices.Composite.Logging.Category.Exception, Microsoft.Practices.Composite.Logging.Priority.High);
                }

                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Method for accessing the PLC and determining if a specific tag has been loaded and can be written to
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="write"></param>
        /// <returns></returns>
        private int WriteTag(Logix.Tag tag, bool write)
        {
            // The write's return value is ignored, and the tag's quality code alone decides
            // between 0 and 1.
            tag.Value = write;
            _plcController.WriteTag(tag);
            if (tag.QualityCode == 0xc0)
            {
                _logger.Log("PLC tag (" + tag.Name + ") found", Microsoft.Practices.Composite.Logging.Category.Debug, Microsoft.Practices.Composite.Logging.Priority.None);
            }
            else
            {
                _logger.Log("PLC tag (" + tag.Name + ") is not available: PLC Error Code: " + _plcController.ErrorCode + " : " + _plcController.ErrorString, Microsoft.Practices.Composite.Logging.Category.Exception, Microsoft.Practices.Composite.Logging.Priority.High);
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// This method builds the error message info for writing to the log
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="tag"></param>
        private void WriteErrorMessage(Logix.Controller controller, Logix.Tag tag)
        {
            // Logs only when GetErrorMessage returns non-blank text, so calls with no error code
            // produce no log entry.
            string errMsg = GetErrorMessage(controller, tag);
            if (errMsg.Trim().Length > 0)
            {
                _logger.Log(errMsg, Microsoft.Practices.Composite.Logging.Category.Exception, Microsoft.Practices.Composite.Logging.Priority.High);
            }
        }
        /// <summary>
        /// Overload of the GetErrorMessage which builds the error message info for logging
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        private string GetErrorMessage(Logix.Controller controller, Logix.Tag tag)
        {
            // Side effect: this sets _errorMessage, clearing it when both codes are zero. The
            // message is built when either the controller or the tag reports a nonzero code.
            if (controller.ErrorCode == 0 && tag.ErrorCode == 0)
            {
                _errorMessage = "";
                return "";
            }
            _errorMessage = string.Format("Write Error on PLC Tag ({0}) Error Code: {1} Error Message: {2} Controller - Error Code:{3} Error Message: {4}",
                          tag.Name, tag.ErrorCode, tag.ErrorString,
                           controller.ErrorCode, controller.ErrorString);
            return _errorMessage;
        }
        /// <summary>
        /// Overload of the GetErrorMessage which builds the error message info for logging
        /// </summary>
        /// <param name="controller"></param>
        /// <param name="tagGroup"></param>
        /// <returns></returns>
        private string GetErrorMessage(Logix.Controller controller, Logix.TagGroup tagGroup)
        {
            // Only the tags' own error codes decide the outcome, and each failing tag adds one
            // line. For example, two failing E-stop tags give a two-line message, and none gives
            // an empty string.
            bool hasError = false;
            StringBuilder sbRet = new StringBuilder();
            foreach (Logix.Tag aTag in tagGroup.Tags)
            {

                if (aTag.ErrorCode != 0)
                {
                    hasError = true;
                    sbRet.AppendLine(string.Format("PLC Tag ({0}) Error Code: {1} Error Message: {2}",
                         aTag.Name, aTag.ErrorCode, aTag.ErrorString));
                }
            }
            // Clearing _errorMessage here is what leaves ErrorMessage empty after a clean
            // CheckEStop.
            if (!hasError)
            {
                _errorMessage = "";
                return "";
            }
            _errorMessage = sbRet.ToString();
            return _errorMessage;
        }

        private void WriteErrorMessage(Logix.Controller controller, Logix.TagGroup tagGroup)
        {
            // The group counterpart of the tag overload: it logs only when at least one tag in the
            // group has a nonzero ErrorCode.
            string errMsg = GetErrorMessage(controller, tagGroup);
            if (errMsg.Trim().Length > 0)
            {
                _logger.Log(errMsg, Microsoft.Practices.Composite.Logging.Category.Exception, Microsoft.Practices.Composite.Logging.Priority.High);
            }
        }
        #endregion methods

    }
}
