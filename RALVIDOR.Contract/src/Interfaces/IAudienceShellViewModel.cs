/*
 * Only System.Windows.Media is imported, for Color, and other WPF types such as Visibility are
 * written with full names. Implementations hold every audience display setting, from chroma,
 * scoring, award and animation styles to window placement, integration settings, match timing and
 * error-banner visibility.
 */
using System.Windows.Media;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// Bindable state for the audience shell. The enum types are qualified in full because
    /// RALVIDOR.Base.Enums is not imported in this file.
    /// </summary>
    public interface IAudienceShellViewModel
    {

        Color BackgroundGreenScreenColor { get; set; }
        /// <summary>
        /// This is the only get-only member, so the region set cannot be assigned through this
        /// interface.
        /// </summary>
        AudienceDisplayRegionType AudienceDisplayRegions { get; }

        RALVIDOR.Base.Enums.AllianceHybridShowChromaType AllianceHybridShowChromaTypeSelector { get; set; }
        RALVIDOR.Base.Enums.RealTimeScoringDisplayType RealTimeScoringDisplayType { get; set; }

        RALVIDOR.Base.Enums.NDIModeType NDIModeType { get; set; }
        int NDIFrameGrabMsInterval { get; set; }

        int NDIFrameRateNumerator { get; set; }

        bool AudienceCmpIsCenterDisplay { get; set; }

        RALVIDOR.Base.Enums.RealTimeScoringHorizontalFlipSelectorType RealTimeScoringHorizontalFlipSelector { get; set; }
        RALVIDOR.Base.Enums.RealTimeScoringVerticalPositionSelectorType RealTimeScoringVerticalPositionSelector { get; set; }

        RALVIDOR.Base.Enums.AudienceAwardDisplayType AudienceAwardDisplayStyleSelector { get; set; }

        RALVIDOR.Base.Enums.AnimationRenderingType AnimationRenderingSelector { get; set; }

        string LanguageSelector { get; set; }
        RALVIDOR.Base.Enums.AudienceVideoBackgroundType AudienceBackgroundStyle { get; set; }

        /// <summary>
        /// This is the same AudienceWindowCoords type that IAudienceShellController's set and get
        /// coordinate methods exchange.
        /// </summary>
        AudienceWindowCoords WindowCoords { get; set; }

        bool OBSIntegrationEnabled { get; set; }
        string OBSIntegrationAddress { get; set; }
        string OBSIntegrationPassword { get; set; }


        RALVIDOR.Base.Enums.ScreenDisplays ScreenDisplay { get; set; }

        /// <summary>
        /// Each error banner is typed as WPF Visibility, so a view can bind it straight to an
        /// element's Visibility without a converter.
        /// </summary>
        System.Windows.Visibility SignalRErrorVisibility { get; set; }
        System.Windows.Visibility RestAPIErrorVisibility { get; set; }
        System.Windows.Visibility RALVIDORVersionMismatchErrorVisibility { get; set; }

        /// <summary>
        /// ushort keeps both times between 0 and 65535 and rules out negative values.
        /// </summary>
        ushort AutoTime { get; set; }
        ushort TeleopTime { get; set; }

        string BackgroundVideoMessage { get; set; }

        string BlankScreenBkgTop { get; set; }
        string EliminationScreenBkgTop { get; set; }

        string MatchScreenBkgTop { get; set; }
        string MatchScreenPlayoffBkgTop { get; set; }

        string MatchScreenBkgBtm { get; set; }

        bool IsBusy { get; set; }
    }
}
