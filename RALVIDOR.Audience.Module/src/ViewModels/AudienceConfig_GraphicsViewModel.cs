/*
 * Holds the audience graphics settings as bindable properties: background style and chroma colour,
 * alliance chroma mode, real-time scoring layout, flip and position, championship centring, award
 * display style and an overall preset. Every SetProperty change is forwarded to the controller's
 * AudienceConfig_GraphicsViewModel_PropertyChanged handler, subscribed in the constructor. Each
 * Possible…Choices property lists every value of an enum with its GetDescription text, for a
 * selector to bind to. DeterminePresetValue derives the preset from the championship, award and
 * scoring settings, and callers must invoke it after changing them.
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
using System.Runtime.Remoting.Contexts;
using System.Security.RightsManagement;
using System.Timers;
using System.Windows.Media;

namespace RALVIDOR.Audience.Module.ViewModels
{
    internal class AudienceConfig_GraphicsViewModel : BindableBase
    {
        private IAudienceController controller;
        private ILogger logger;

        /// <summary>
        /// No initializer, so it starts at the enum's default value, and
        /// BackgroundColorSelectorVisibility keeps its own default until this property is first
        /// set.
        /// </summary>
        private AudienceVideoBackgroundType _backgroundStyleSelection;

        public AudienceConfig_GraphicsViewModel(IAudienceController controllerParam, ILogger<AudienceConfigViewModel> loggerParam)
        {
            this.controller = controllerParam;
            this.logger = loggerParam;

            //Subscribe to changes in parent and forward them onto the controller for recalcs
            this.PropertyChanged += controller.AudienceConfig_GraphicsViewModel_PropertyChanged;
        }

        public AudienceVideoBackgroundType BackgroundStyleSelection
        {
            get { return _backgroundStyleSelection; }
            set {
                // SetProperty raises its change before the visibility is updated, so handlers see
                // the new style with the old visibility; the visibility is reassigned even when
                // the style is unchanged.
                SetProperty(ref _backgroundStyleSelection, value);
                // Only ChromaBackground shows the colour picker; every other style collapses it.
                if (value == AudienceVideoBackgroundType.ChromaBackground)
                {
                    BackgroundColorSelectorVisibility = System.Windows.Visibility.Visible;
                }
                    else
                {
                    BackgroundColorSelectorVisibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        public Dictionary<AudienceVideoBackgroundType, string> PossibleBackgroundStyleChoices
        {
            get
            {
                // A new dictionary is built from every enum member on each read; the same pattern
                // repeats for each choices property below.
                return Enum.GetValues(typeof(AudienceVideoBackgroundType)).Cast<AudienceVideoBackgroundType>().ToDictionary(
                                        x => x,
                                        x => x.GetDescription());
            }
        }

        private System.Windows.Visibility backgroundColorSelectorVisibility;

        public System.Windows.Visibility BackgroundColorSelectorVisibility
        {
            get { return backgroundColorSelectorVisibility; }
            set { SetProperty(ref backgroundColorSelectorVisibility, value); }
        }

        /// <summary>
        /// Parsed once per instance by the WPF ColorConverter; the cast unboxes the returned Color.
        /// </summary>
        private Color _backgroundGreenScreenColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFF00FF");

        public Color BackgroundGreenScreenColor
        {
            get { return _backgroundGreenScreenColor; }
            set { SetProperty(ref _backgroundGreenScreenColor, value); }
        }

        /// <summary>
        /// Defaults to ShowChroma until the controller or the view assigns another value.
        /// </summary>
        private AllianceHybridShowChromaType _allianceHybridShowChromaTypeSelector = AllianceHybridShowChromaType.ShowChroma;

        public AllianceHybridShowChromaType AllianceHybridShowChromaTypeSelector
        {
            get { return _allianceHybridShowChromaTypeSelector; }
            set { SetProperty(ref _allianceHybridShowChromaTypeSelector, value); }
        }

        public Dictionary<AllianceHybridShowChromaType, string> PossibleAllianceHybridSelectorChoices
        {
            get
            {
                return Enum.GetValues(typeof(AllianceHybridShowChromaType)).Cast<AllianceHybridShowChromaType>().ToDictionary(
                                        x => x,
                                        x => x.GetDescription());
            }
        }

        /// <summary>
        /// The FullWidth default, with the Fullscreen award default and a false championship flag,
        /// makes DeterminePresetValue yield Main, matching the preset's own default.
        /// </summary>
        private RealTimeScoringDisplayType _realTimeScoringDisplayChoice = RealTimeScoringDisplayType.FullWidth;

        public RealTimeScoringDisplayType RealTimeScoringDisplayChoice
        {
            get { return _realTimeScoringDisplayChoice; }
            set { SetProperty(ref _realTimeScoringDisplayChoice, value); }
        }

        public Dictionary<RealTimeScoringDisplayType, string> PossibleRealTimeScoringDisplayChoices
        {
            get
            {
                return Enum.GetValues(typeof(RealTimeScoringDisplayType)).Cast<RealTimeScoringDisplayType>().ToDictionary(
                                        x => x,
                                        x => x.GetDescription());
            }
        }

        /// <summary>
        /// Defaults to RedOnLeft.
        /// </summary>
        private RealTimeScoringHorizontalFlipSelectorType _realTimeScoringHorizontalFlipSelector = RealTimeScoringHorizontalFlipSelectorType.RedOnLeft;

        public RealTimeScoringHorizontalFlipSelectorType RealTimeScoringHorizontalFlipSelector
        {
            get { return _realTimeScoringHorizontalFlipSelector; }
            set { SetProperty(ref _realTimeScoringHorizontalFlipSelector, value); }
        }

        public Dictionary<RealTimeScoringHorizontalFlipSelectorType, string> PossibleRealTimeScoringHorizontalFlipSelectorChoices
        {
            get
            {
                return Enum.GetValues(typeof(RealTimeScoringHorizontalFlipSelectorType)).Cast<RealTimeScoringHorizontalFlipSelectorType>().ToDictionary(
                                        x => x,
                                        x => x.GetDescription());
            }
        }

        /// <summary>
        /// Defaults to RTSOnBottom.
        /// </summary>
        private RealTimeScoringVerticalPositionSelectorType _realTimeScoringVerticalPositionSelector = RealTimeScoringVerticalPositionSelectorType.RTSOnBottom;

        public RealTimeScoringVerticalPositionSelectorType RealTimeScoringVerticalPositionSelector
        {
            get { return _realTimeScoringVerticalPositionSelector; }
            set { SetProperty(ref _realTimeScoringVerticalPositionSelector, value); }
        }

        public Dictionary<RealTimeScoringVerticalPositionSelectorType, string> PossibleRealTimeScoringVerticalPositionChoices
        {
            get
            {
                return Enum.GetValues(typeof(RealTimeScoringVerticalPositionSelectorType)).Cast<RealTimeScoringVerticalPositionSelectorType>().ToDictionary(
                                        x => x,
                                        x => x.GetDescription());
            }
        }

        /// <summary>
        /// The backing field name differs from the ChampionshipIsCenterScreen property it serves.
        /// </summary>
        private bool _cmpIsCenterScreen = false;

        public bool ChampionshipIsCenterScreen
        {
            get { return _cmpIsCenterScreen; }
            set { SetProperty(ref _cmpIsCenterScreen, value); }
        }

        /// <summary>
        /// Fullscreen is one half of the pair that DeterminePresetValue maps to Main.
        /// </summary>
        private AudienceAwardDisplayType _awardDisplayStyleSelector = AudienceAwardDisplayType.Fullscreen;

        public AudienceAwardDisplayType AwardDisplayStyleSelector
        {
            get { return _awardDisplayStyleSelector; }
            set { SetProperty(ref _awardDisplayStyleSelector, value); }
        }

        public Dictionary<AudienceAwardDisplayType, string> PossibleAwardDisplayStyleSelectorChoices
        {
            get
            {
                return Enum.GetValues(typeof(AudienceAwardDisplayType)).Cast<AudienceAwardDisplayType>().ToDictionary(
                                        x => x,
                                        x => x.GetDescription());
            }
        }

        /// <summary>
        /// Defaults to Main, the same result DeterminePresetValue gives for the other fields'
        /// defaults.
        /// </summary>
        private AudienceGraphicsPresetType _preset = AudienceGraphicsPresetType.Main;

        public AudienceGraphicsPresetType PresetSelector
        {
            get { return _preset; }
            // A change here goes to the controller like any other setting, but it does not alter
            // the award or scoring fields.
            set { SetProperty(ref _preset, value); }
        }

        public Dictionary<AudienceGraphicsPresetType, string> PossiblePresetChoices
        {
            get
            {
                return Enum.GetValues(typeof(AudienceGraphicsPresetType)).Cast<AudienceGraphicsPresetType>().ToDictionary(
                                        x => x,
                                        x => x.GetDescription());

            }
        }

        /// <summary>
        /// Maps the current settings onto a preset; the championship flag wins over everything
        /// else.
        /// </summary>
        public void DeterminePresetValue()
        {
            // A true flag gives ChampCenter whatever the award and scoring choices are.
            if (ChampionshipIsCenterScreen)
            {
                PresetSelector = AudienceGraphicsPresetType.ChampCenter;
            }
            else
            {
                // WebView awards with CenterThird scoring give Web; the early return skips the
                // Main test.
                if (AwardDisplayStyleSelector == AudienceAwardDisplayType.WebView
                    && RealTimeScoringDisplayChoice == RealTimeScoringDisplayType.CenterThird)
                {
                    PresetSelector = AudienceGraphicsPresetType.Web;
                    return;
                }

                // Fullscreen awards with FullWidth scoring give Main.
                if (AwardDisplayStyleSelector == AudienceAwardDisplayType.Fullscreen
                    && RealTimeScoringDisplayChoice == RealTimeScoringDisplayType.FullWidth)
                {
                    PresetSelector = AudienceGraphicsPresetType.Main;
                    return;
                }

                // Any other pairing falls through to Custom; for example Fullscreen awards with
                // CenterThird scoring, or WebView awards with FullWidth scoring.
                PresetSelector = AudienceGraphicsPresetType.Custom;
            }
        }
    }
}
