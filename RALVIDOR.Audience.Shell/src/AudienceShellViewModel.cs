using System.Windows;
using System.Windows.Media;
using Prism.Mvvm;
using Prism.Regions;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Audience.Shell
{
    /// <summary>
    /// DataContext of the audience shell: the per-machine display settings the shell controller reads,
    /// the error banners, and the display regions built on the region manager.
    /// </summary>
    public class AudienceShellViewModel : BindableBase, IAudienceShellViewModel
    {
        private Color backgroundGreenScreenColor = Colors.Magenta;
        private AllianceHybridShowChromaType allianceHybridShowChromaTypeSelector;
        private RealTimeScoringDisplayType realTimeScoringDisplayType;
        private NDIModeType ndiModeType;
        private int ndiFrameGrabMsInterval;
        private int ndiFrameRateNumerator;
        private bool audienceCmpIsCenterDisplay;
        private RealTimeScoringHorizontalFlipSelectorType realTimeScoringHorizontalFlipSelector;
        private RealTimeScoringVerticalPositionSelectorType realTimeScoringVerticalPositionSelector;
        private AudienceAwardDisplayType audienceAwardDisplayStyleSelector;
        private AnimationRenderingType animationRenderingSelector;
        private string languageSelector;
        private AudienceVideoBackgroundType audienceBackgroundStyle;
        private AudienceWindowCoords windowCoords;
        private bool obsIntegrationEnabled;
        private string obsIntegrationAddress;
        private string obsIntegrationPassword;
        private ScreenDisplays screenDisplay;
        private Visibility signalRErrorVisibility = Visibility.Visible;
        private Visibility restAPIErrorVisibility = Visibility.Hidden;
        private Visibility ralvidorVersionMismatchErrorVisibility = Visibility.Hidden;
        private ushort autoTime;
        private ushort teleopTime;
        private string backgroundVideoMessage;
        private string blankScreenBkgTop;
        private string eliminationScreenBkgTop;
        private string matchScreenBkgTop;
        private string matchScreenPlayoffBkgTop;
        private string matchScreenBkgBtm;
        private bool isBusy;

        public AudienceShellViewModel(IRegionManager regionManagerParam)
        {
            AudienceDisplayRegions = new AudienceDisplayRegionType(regionManagerParam);
        }

        public AudienceDisplayRegionType AudienceDisplayRegions { get; }

        public Color BackgroundGreenScreenColor { get => backgroundGreenScreenColor; set => SetProperty(ref backgroundGreenScreenColor, value); }
        public AllianceHybridShowChromaType AllianceHybridShowChromaTypeSelector { get => allianceHybridShowChromaTypeSelector; set => SetProperty(ref allianceHybridShowChromaTypeSelector, value); }
        public RealTimeScoringDisplayType RealTimeScoringDisplayType { get => realTimeScoringDisplayType; set => SetProperty(ref realTimeScoringDisplayType, value); }
        public NDIModeType NDIModeType { get => ndiModeType; set => SetProperty(ref ndiModeType, value); }
        public int NDIFrameGrabMsInterval { get => ndiFrameGrabMsInterval; set => SetProperty(ref ndiFrameGrabMsInterval, value); }
        public int NDIFrameRateNumerator { get => ndiFrameRateNumerator; set => SetProperty(ref ndiFrameRateNumerator, value); }
        public bool AudienceCmpIsCenterDisplay { get => audienceCmpIsCenterDisplay; set => SetProperty(ref audienceCmpIsCenterDisplay, value); }
        public RealTimeScoringHorizontalFlipSelectorType RealTimeScoringHorizontalFlipSelector { get => realTimeScoringHorizontalFlipSelector; set => SetProperty(ref realTimeScoringHorizontalFlipSelector, value); }
        public RealTimeScoringVerticalPositionSelectorType RealTimeScoringVerticalPositionSelector { get => realTimeScoringVerticalPositionSelector; set => SetProperty(ref realTimeScoringVerticalPositionSelector, value); }
        public AudienceAwardDisplayType AudienceAwardDisplayStyleSelector { get => audienceAwardDisplayStyleSelector; set => SetProperty(ref audienceAwardDisplayStyleSelector, value); }
        public AnimationRenderingType AnimationRenderingSelector { get => animationRenderingSelector; set => SetProperty(ref animationRenderingSelector, value); }
        public string LanguageSelector { get => languageSelector; set => SetProperty(ref languageSelector, value); }
        public AudienceVideoBackgroundType AudienceBackgroundStyle { get => audienceBackgroundStyle; set => SetProperty(ref audienceBackgroundStyle, value); }
        public AudienceWindowCoords WindowCoords { get => windowCoords; set => SetProperty(ref windowCoords, value); }
        public bool OBSIntegrationEnabled { get => obsIntegrationEnabled; set => SetProperty(ref obsIntegrationEnabled, value); }
        public string OBSIntegrationAddress { get => obsIntegrationAddress; set => SetProperty(ref obsIntegrationAddress, value); }
        public string OBSIntegrationPassword { get => obsIntegrationPassword; set => SetProperty(ref obsIntegrationPassword, value); }
        public ScreenDisplays ScreenDisplay { get => screenDisplay; set => SetProperty(ref screenDisplay, value); }
        public Visibility SignalRErrorVisibility { get => signalRErrorVisibility; set => SetProperty(ref signalRErrorVisibility, value); }
        public Visibility RestAPIErrorVisibility { get => restAPIErrorVisibility; set => SetProperty(ref restAPIErrorVisibility, value); }
        public Visibility RALVIDORVersionMismatchErrorVisibility { get => ralvidorVersionMismatchErrorVisibility; set => SetProperty(ref ralvidorVersionMismatchErrorVisibility, value); }
        public ushort AutoTime { get => autoTime; set => SetProperty(ref autoTime, value); }
        public ushort TeleopTime { get => teleopTime; set => SetProperty(ref teleopTime, value); }
        public string BackgroundVideoMessage { get => backgroundVideoMessage; set => SetProperty(ref backgroundVideoMessage, value); }
        public string BlankScreenBkgTop { get => blankScreenBkgTop; set => SetProperty(ref blankScreenBkgTop, value); }
        public string EliminationScreenBkgTop { get => eliminationScreenBkgTop; set => SetProperty(ref eliminationScreenBkgTop, value); }
        public string MatchScreenBkgTop { get => matchScreenBkgTop; set => SetProperty(ref matchScreenBkgTop, value); }
        public string MatchScreenPlayoffBkgTop { get => matchScreenPlayoffBkgTop; set => SetProperty(ref matchScreenPlayoffBkgTop, value); }
        public string MatchScreenBkgBtm { get => matchScreenBkgBtm; set => SetProperty(ref matchScreenBkgBtm, value); }
        public bool IsBusy { get => isBusy; set => SetProperty(ref isBusy, value); }
    }
}
