/*
 * Holds the NDI output settings for a settings view: a mode choice, a frame-grab interval in
 * milliseconds and a frame-rate numerator. Each accepted change raises PropertyChanged, which the
 * constructor forwards to the controller's AudienceConfig_NDIViewModel_PropertyChanged handler.
 * The two numeric setters drop out-of-range values without raising any notification.
 */
using RALVIDOR.Base;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Contract.Extensions;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace RALVIDOR.Audience.Module.ViewModels
{
    public class AudienceConfig_NDIViewModel : BindableBase
    {
        private IAudienceController controller;
        private ILogger logger;

        public AudienceConfig_NDIViewModel(IAudienceController controllerParam, ILogger<AudienceConfigViewModel> loggerParam)
        {
            this.controller = controllerParam;
            this.logger = loggerParam;

            //Subscribe to changes in parent and forward them onto the controller for recalcs
            this.PropertyChanged += controller.AudienceConfig_NDIViewModel_PropertyChanged;
        }

        /// <summary>
        /// No initializer, so it starts at the NDIModeType default value.
        /// </summary>
        private NDIModeType _nDIModeTypeChoice;

        public NDIModeType NDIModeTypeChoice
        {
            get { return _nDIModeTypeChoice; }
            set { SetProperty(ref _nDIModeTypeChoice, value); }
        }

        public Dictionary<NDIModeType, string> PossibleNDIModeTypeChoices
        {
            get
            {
                return Enum.GetValues(typeof(NDIModeType)).Cast<NDIModeType>().ToDictionary(
                                        x => x,
                                        x => x.GetDescription());
            }
        }

        /// <summary>
        /// Starts at 200 ms.
        /// </summary>
        private int _nDIFrameGrabMsInterval = 200;

        public int NDIFrameGrabMsIntervalValue
        {
            get
            {
                return _nDIFrameGrabMsInterval;
            }
            set
            {
                // Values below 1 are ignored: setting 0 or -5 leaves 200 and raises nothing.
                if (value >= 1)
                    SetProperty(ref _nDIFrameGrabMsInterval, value);
            }
        }

        /// <summary>
        /// Starts at 60000.
        /// </summary>
        private int _NDIFrameRateNumerator = 60000;

        public int NDIFrameRateNumeratorValue
        {
            get
            {
                return _NDIFrameRateNumerator;
            }
            set
            {
                // Values below 1000 are ignored, so setting 999 keeps the previous value; 1000 is
                // accepted.
                if (value >= 1000)
                    SetProperty(ref _NDIFrameRateNumerator, value);
            }
        }
    }
}
