/*
 * Holds the audience video settings: animation rendering mode and OBS integration with address,
 * password and a visibility flag for its fields. Each SetProperty change is forwarded to the
 * controller's AudienceConfig_VideoViewModel_PropertyChanged handler, subscribed in the
 * constructor. OBSIntegrationIsValid is computed on every read from the enabled flag and the
 * address, and raises no change notification of its own.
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
    public class AudienceConfig_VideoViewModel : BindableBase
    {
        private IAudienceController controller;
        private ILogger logger;

        public AudienceConfig_VideoViewModel(IAudienceController controllerParam, ILogger<AudienceConfigViewModel> loggerParam)
        {
            this.controller = controllerParam;
            this.logger = loggerParam;

            //Subscribe to changes in parent and forward them onto the controller for recalcs
            this.PropertyChanged += controller.AudienceConfig_VideoViewModel_PropertyChanged;
        }

        /// <summary>
        /// Defaults to MinimizeCPUUsage.
        /// </summary>
        private AnimationRenderingType _animationRenderingSelector = AnimationRenderingType.MinimizeCPUUsage;

        public AnimationRenderingType AnimationRenderingSelector
        {
            get { return _animationRenderingSelector; }
            set { SetProperty(ref _animationRenderingSelector, value); }
        }

        public Dictionary<AnimationRenderingType, string> PossibleAnimationRenderingSelectorChoices
        {
            get
            {
                return Enum.GetValues(typeof(AnimationRenderingType)).Cast<AnimationRenderingType>().ToDictionary(
                                        x => x,
                                        x => x.GetDescription());
            }
        }

        /// <summary>
        /// Starts false, but obsVisibility starts at the default Visibility value, Visible, until
        /// this property is first set.
        /// </summary>
        private bool obsIntegrationEnabled;
        public bool OBSIntegrationEnabled
        {
            get => obsIntegrationEnabled;
            set
            {
                // Visibility is updated after the enabled change is raised, and reassigned even
                // when the value is unchanged.
                SetProperty(ref obsIntegrationEnabled, value);
                if (obsIntegrationEnabled)
                {
                    OBSEnabledVisibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    OBSEnabledVisibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        private System.Windows.Visibility obsVisibility;
        public System.Windows.Visibility OBSEnabledVisibility
        {
            get => obsVisibility;
            set => SetProperty(ref obsVisibility, value);
        }

        /// <summary>
        /// Starts null; while integration is enabled, OBSIntegrationIsValid reports false until an
        /// absolute address is set.
        /// </summary>
        private string obsIntegrationAddress;
        public string OBSIntegrationAddress
        {
            get => obsIntegrationAddress;
            set => SetProperty(ref obsIntegrationAddress, value);
        }

        /// <summary>
        /// Disabled integration always counts as valid, whatever the address holds.
        /// </summary>
        public bool OBSIntegrationIsValid
        {
            get
            {
                bool valid = false;
                if (OBSIntegrationEnabled)
                {
                    // Valid only for an absolute URI whose text begins with "ws", so both ws and
                    // wss schemes pass while http fails; a null or relative address makes
                    // TryCreate return false.
                    if(Uri.TryCreate(OBSIntegrationAddress, UriKind.Absolute, out var uri) && uri.AbsoluteUri.StartsWith("ws"))
                    {
                        valid = true;
                    }
                }
                else
                {
                    valid = true;
                }
                return valid;
            }
        }

        /// <summary>
        /// Kept as entered and forwarded to the controller like the other settings.
        /// </summary>
        private string obsIntegrationPassword;
        public string OBSIntegrationPassword
        {
            get => obsIntegrationPassword;
            set => SetProperty(ref obsIntegrationPassword, value);
        }
    }
}
