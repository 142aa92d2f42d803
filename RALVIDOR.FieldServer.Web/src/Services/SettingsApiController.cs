/*
 * Exposes stored field-server settings over HTTP, with each action forwarding straight to one
 * member of the injected settings service and either returning its value or handing it the value
 * it was given. Global values, such as the two period lengths, field type, video switch option and
 * the threshold and timeout numbers, are read without any key. Most audience-display settings are
 * scoped by a configuration id taken from the last URL segment. Reads use GET, writes use PUT with
 * the new value in the request body, and the single reset uses DELETE. The controller keeps no
 * state beyond its two injected references, so whatever is saved lives in the service.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using System.Windows.Media;

namespace RALVIDOR.FieldServer.Web.Services
{
    /// <summary>
    /// Action routes are relative, so each one is appended to this prefix; for example
    /// get/get_AutoTime is served under .../settings/get/get_AutoTime after the version segment.
    /// That version segment must satisfy the restApiVersionRange constraint, which is given 1.0 as
    /// both bounds.
    /// </summary>
    [Route("api/v{version:restApiVersionRange(1.0, 1.0)}/settings")]
    public class SettingsApiController : Controller
    {
        protected readonly ILogger logger;
        /// <summary>
        /// Declared as the narrower ISettingsDataService, so the actions can reach only members of
        /// that interface even though the constructor receives the notifying variant.
        /// </summary>
        private ISettingsDataService settingsService;

        /// <summary>
        /// Dependency injection must be able to resolve ISettingsWithNotifyDataService, or
        /// activating this controller throws. Assigning it to the ISettingsDataService field
        /// compiles only because the notifying interface converts to that type, and every action
        /// then uses that one instance.
        /// </summary>
        public SettingsApiController(ISettingsWithNotifyDataService settingsServiceParam, ILogger<SettingsApiController> loggerParam)
        {
            this.logger = loggerParam;
            this.settingsService = settingsServiceParam;
        }

        #region "Audience / Countdown Timer"

        /// <summary>
        /// Returns the bare ushort, which the default JSON formatter writes as a plain number; no
        /// configuration id applies, so every caller reads the same value.
        /// </summary>
        [HttpGet]
        [Route("get/get_AutoTime")]
        public ushort GetAutoTime() //02 - 2 bytes - UInt16
        {
            return this.settingsService.AutoTime;
        }

        /// <summary>
        /// Same keyless pattern as GetAutoTime, returning TeleopTime as the service holds it at the
        /// moment of the request.
        /// </summary>
        [HttpGet]
        [Route("get/get_TeleopTime")]
        public ushort GetTeleopTime() //02 - 2 bytes - UInt16
        {
            return this.settingsService.TeleopTime;
        }

        [HttpGet]
        [Route("get/get_VideoSwitchOption")]
        public VideoSwitchOptions GetVideoSwitchOption()
        {
            return this.settingsService.VideoSwitchOption;
        }

        /// <summary>
        /// FieldType is the same service property that SystemBaseApiController copies in its
        /// constructor, so both controllers report from one source.
        /// </summary>
        [HttpGet]
        [Route("get/get_FieldType")]
        public FieldTypes GetFieldType()
        {
            return this.settingsService.FieldType;
        }

        [HttpGet]
        [Route("get/get_BackgroundVideoMessage")]
        public string GetBackgroundVideoMessage()
        {
            // If the service returns null, the default formatters answer 204 No Content instead of
            // a JSON body, and clients must treat that separately from an empty string.
            return this.settingsService.BackgroundVideoMessage;
        }

        // Audience windowing and sizing

        // Get saved audience window coordinates
        [HttpGet]
        [Route("get/GetAudienceWindowCoords/{configIdParam}")]
        public AudienceWindowCoords GetAudienceWindowCoords(string configIdParam)
        {
            // configIdParam is the last URL segment, so GET .../GetAudienceWindowCoords/main asks
            // the service for coordinates stored under "main". What comes back for an id that was
            // never saved is decided by the service.
            return this.settingsService.GetAudienceWindowCoords(configIdParam);
        }

        // Set saved audience window coordinates
        [HttpPut]
        [Route("put/SetAudienceWindowCoords/{configIdParam}")]
        public void SetAudienceWindowCoords(string configIdParam, [FromBody]AudienceWindowCoords windowCoordsParam)
        {
            // The coordinates must arrive as the request body and are passed on unchanged. This
            // class has no automatic model validation, so a body that fails to bind reaches the
            // service as the parameter's default value.
            this.settingsService.SetAudienceWindowCoords(configIdParam, windowCoordsParam);
        }

        // Get saved audience screen display property
        [HttpGet]
        [Route("get/GetScreenDisplay/{configIdParam}")]
        public ScreenDisplays GetScreenDisplay(string configIdParam)
        {
            return this.settingsService.GetScreenDisplay(configIdParam);
        }

        // Set saved audience screen display property
        [HttpPut]
        [Route("put/SetScreenDisplay/{configIdParam}")]
        public void SetScreenDisplay(string configIdParam, [FromBody]ScreenDisplays screenDisplaysParam)
        {
            // Set actions return void, so success is an empty 200 response. A failure inside the
            // service reaches the caller only as an error status from the unhandled exception.
            this.settingsService.SetScreenDisplay(configIdParam, screenDisplaysParam);
        }

        // Get saved audience green screen background color
        [HttpGet]
        [Route("get/GetBackgroundGreenScreenColor/{configIdParam}")]
        public System.Windows.Media.Color GetBackgroundGreenScreenColor(string configIdParam)
        {
            // Returns a System.Windows.Media.Color structure, so the JSON shape is whatever the
            // serializer produces from its public properties.
            return this.settingsService.GetBackgroundGreenScreenColor(configIdParam);
        }

        // Set saved audience green screen background color
        [HttpPut]
        [Route("put/SetBackgroundGreenScreenColor/{configIdParam}")]
        public void SetBackgroundGreenScreenColor(string configIdParam, [FromBody]System.Windows.Media.Color colorParam)
        {
            // Color is a struct, so a missing or unreadable body binds to its default value rather
            // than null before it is stored.
            this.settingsService.SetBackgroundGreenScreenColor(configIdParam, colorParam);
        }

        // Get saved audience CMP is center screen preference
        [HttpGet]
        [Route("get/GetAudienceCmpIsCenterScreen/{configIdParam}")]
        public bool GetAudienceCmpIsCenterScreen(string configIdParam)
        {
            return this.settingsService.GetAudienceCmpIsCenterScreen(configIdParam);
        }

        // Set saved audience CMP is center screen preference
        [HttpPut]
        [Route("put/SetAudienceCmpIsCenterScreen/{configIdParam}")]
        public void SetAudienceCmpIsCenterScreen(string configIdParam, [FromBody]bool boolParam)
        {
            // The body must be a bare JSON literal such as true, not an object wrapping the flag.
            this.settingsService.SetAudienceCmpIsCenterScreen(configIdParam, boolParam);
        }

        // Get saved audience mode background style preference
        [HttpGet]
        [Route("get/GetAudienceBackgroundStyle/{configIdParam}")]
        public AudienceVideoBackgroundType GetAudienceBackgroundStyle(string configIdParam)
        {
            return this.settingsService.GetAudienceBackgroundStyle(configIdParam);
        }

        // Set saved audience mode background style preference
        [HttpPut]
        [Route("put/SetAudienceBackgroundStyle/{configIdParam}")]
        public void SetAudienceBackgroundStyle(string configIdParam, [FromBody]AudienceVideoBackgroundType styleParam)
        {
            this.settingsService.SetAudienceBackgroundStyle(configIdParam, styleParam);
        }

        // Reset saved audience mode configuration to default
        [HttpDelete]
        [Route("delete/ResetDefaultAudienceConfiguration/{configIdParam}")]
        public void ResetDefaultAudienceConfiguration(string configIdParam)
        {
            // Uses DELETE even though it resets values rather than removing a resource, so clients
            // must send that verb. Which settings fall back, and to what, is decided by the
            // service for the given id.
            this.settingsService.ResetDefaultAudienceConfiguration(configIdParam);
        }

        // Set saved audience alliance hybrid show Chroma type selector
        [HttpPut]
        [Route("put/SetAllianceHybridShowChromaTypeSelector/{configIdParam}")]
        public void SetAllianceHybridShowChromaTypeSelector(string configIdParam, [FromBody]AllianceHybridShowChromaType selectorParam)
        {
            this.settingsService.SetAllianceHybridShowChromaTypeSelector(configIdParam, selectorParam);
        }

        // Get saved audience alliance hybrid show Chroma type selector
        [HttpGet]
        [Route("get/GetAllianceHybridShowChromaTypeSelector/{configIdParam}")]
        public AllianceHybridShowChromaType GetAllianceHybridShowChromaTypeSelector(string configIdParam)
        {
            return this.settingsService.GetAllianceHybridShowChromaTypeSelector(configIdParam);
        }

        // Set saved audience real time scoring display type selector
        [HttpPut]
        [Route("put/SetRealTimeScoringDisplayType/{configIdParam}")]
        public void SetRealTimeScoringDisplayType(string configIdParam, [FromBody]RealTimeScoringDisplayType selectorParam)
        {
            this.settingsService.SetRealTimeScoringDisplayType(configIdParam, selectorParam);
        }

        // Get saved audience real time scoring display type selector
        [HttpGet]
        [Route("get/GetRealTimeScoringDisplayType/{configIdParam}")]
        public RealTimeScoringDisplayType GetRealTimeScoringDisplayType(string configIdParam)
        {
            return this.settingsService.GetRealTimeScoringDisplayType(configIdParam);
        }

        // Set saved audience NDI configuration type
        [HttpPut]
        [Route("put/SetNDIModeType/{configIdParam}")]
        public void SetNDIModeType(string configIdParam, [FromBody]NDIModeType selectorParam)
        {
            this.settingsService.SetNDIModeType(configIdParam, selectorParam);
        }

        // Get saved audience NDI configuration type
        [HttpGet]
        [Route("get/GetNDIModeType/{configIdParam}")]
        public NDIModeType GetNDIModeType(string configIdParam)
        {
            return this.settingsService.GetNDIModeType(configIdParam);
        }

        // Set saved audience NDI frame grab interval
        [HttpPut]
        [Route("put/SetNDIFrameGrabMsInterval/{configIdParam}")]
        public void SetNDIFrameGrabMsInterval(string configIdParam, [FromBody]int selectorParam)
        {
            // Any int, including zero or a negative number, is passed on as received; this
            // controller applies no bounds, and the millisecond unit comes only from the name.
            this.settingsService.SetNDIFrameGrabMsInterval(configIdParam, selectorParam);
        }

        // Get saved audience NDI frame grab interval
        [HttpGet]
        [Route("get/GetNDIFrameGrabMsInterval/{configIdParam}")]
        public int GetNDIFrameGrabMsInterval(string configIdParam)
        {
            return this.settingsService.GetNDIFrameGrabMsInterval(configIdParam);
        }

        // Set saved audience NDI output frame rate numerator
        [HttpPut]
        [Route("put/SetNDIFrameRateNumerator/{configIdParam}")]
        public void SetNDIFrameRateNumerator(string configIdParam, [FromBody]int selectorParam)
        {
            this.settingsService.SetNDIFrameRateNumerator(configIdParam, selectorParam);
        }

        // Get saved audience NDI output frame rate numerator
        [HttpGet]
        [Route("get/GetNDIFrameRateNumerator/{configIdParam}")]
        public int GetNDIFrameRateNumerator(string configIdParam)
        {
            return this.settingsService.GetNDIFrameRateNumerator(configIdParam);
        }

        // Set saved audience real time scoring horizontal flip selector
        [HttpPut]
        [Route("put/SetRealTimeScoringHorizontalFlipSelector/{configIdParam}")]
        public void SetRealTimeScoringHorizontalFlipSelector(string configIdParam, [FromBody]RealTimeScoringHorizontalFlipSelectorType selectorParam)
        {
            this.settingsService.SetRealTimeScoringHorizontalFlipSelector(configIdParam, selectorParam);
        }

        // Get saved audience real time scoring horizontal flip selector
        [HttpGet]
        [Route("get/GetRealTimeScoringHorizontalFlipSelector/{configIdParam}")]
        public RealTimeScoringHorizontalFlipSelectorType GetRealTimeScoringHorizontalFlipSelector(string configIdParam)
        {
            return this.settingsService.GetRealTimeScoringHorizontalFlipSelector(configIdParam);
        }

        // Set saved audience real time scoring vertical position selector
        [HttpPut]
        [Route("put/SetRealTimeScoringVerticalPositionSelector/{configIdParam}")]
        public void SetRealTimeScoringVerticalPositionSelector(string configIdParam, [FromBody]RealTimeScoringVerticalPositionSelectorType selectorParam)
        {
            this.settingsService.SetRealTimeScoringVerticalPositionSelector(configIdParam, selectorParam);
        }

        // Get saved audience real time scoring vertical position selector
        [HttpGet]
        [Route("get/GetRealTimeScoringVerticalPositionSelector/{configIdParam}")]
        public RealTimeScoringVerticalPositionSelectorType GetRealTimeScoringVerticalPositionSelector(string configIdParam)
        {
            return this.settingsService.GetRealTimeScoringVerticalPositionSelector(configIdParam);
        }

        // Set saved audience award display type selector
        [HttpPut]
        [Route("put/SetAudienceAwardDisplayType/{configIdParam}")]
        public void SetAudienceAwardDisplayType(string configIdParam, [FromBody] AudienceAwardDisplayType selectorParam)
        {
            this.settingsService.SetAudienceAwardDisplayType(configIdParam, selectorParam);
        }

        // Get saved audience award display type selector
        [HttpGet]
        [Route("get/GetAudienceAwardDisplayType/{configIdParam}")]
        public AudienceAwardDisplayType GetAudienceAwardDisplayType(string configIdParam)
        {
            return this.settingsService.GetAudienceAwardDisplayType(configIdParam);
        }

        // Set saved avatar rendering type selector
        [HttpPut]
        [Route("put/SetAnimationRenderingType/{configIdParam}")]
        public void SetAnimationRenderingType(string configIdParam, [FromBody]AnimationRenderingType selectorParam)
        {
            this.settingsService.SetAnimationRenderingType(configIdParam, selectorParam);
        }

        // Get saved avatar rendering type selector
        [HttpGet]
        [Route("get/GetAnimationRenderingType/{configIdParam}")]
        public AnimationRenderingType GetAnimationRenderingType(string configIdParam)
        {
            return this.settingsService.GetAnimationRenderingType(configIdParam);
        }

        // Set saved audience web view language selector
        [HttpPut]
        [Route("put/SetLanguageSelector/{configIdParam}")]
        public void SetLanguageSelector(string configIdParam, [FromBody] string selectorParam)
        {
            // The selector is a JSON string body, so it must be sent quoted, for example "en". It
            // is not checked against any list here.
            this.settingsService.SetLanguageSelector(configIdParam, selectorParam);
        }

        // Get saved audience web view language selector
        [HttpGet]
        [Route("get/GetLanguageSelector/{configIdParam}")]
        public string GetLanguageSelector(string configIdParam)
        {
            return this.settingsService.GetLanguageSelector(configIdParam);
        }

        // Set saved audience OBS integration enabled property
        [HttpPut]
        [Route("put/SetAudienceOBSIntegrationEnabled/{configIdParam}")]
        public void SetAudienceOBSIntegrationEnabled(string configIdParam, [FromBody] bool enabledParam)
        {
            this.settingsService.SetAudienceOBSIntegrationEnabled(configIdParam, enabledParam);
        }

        // Get saved audience OBS integration enabled property
        [HttpGet]
        [Route("get/GetAudienceOBSIntegrationEnabled/{configIdParam}")]
        public bool GetAudienceOBSIntegrationEnabled(string configIdParam)
        {
            return this.settingsService.GetAudienceOBSIntegrationEnabled(configIdParam);
        }

        // Set saved audience OBS address property
        [HttpPut]
        [Route("put/SetAudienceOBSIntegrationAddress/{configIdParam}")]
        public void SetAudienceOBSIntegrationAddress(string configIdParam, [FromBody] string addrParam)
        {
            // Stored as a plain string without being parsed, so a malformed value only causes
            // trouble where the service or its consumers use it.
            this.settingsService.SetAudienceOBSIntegrationAddress(configIdParam, addrParam);
        }

        // Get saved audience OBS integration address property
        [HttpGet]
        [Route("get/GetAudienceOBSIntegrationAddress/{configIdParam}")]
        public string GetAudienceOBSIntegrationAddress(string configIdParam)
        {
            return this.settingsService.GetAudienceOBSIntegrationAddress(configIdParam);
        }

        // Set saved audience OBS password property
        [HttpPut]
        [Route("put/SetAudienceOBSIntegrationPassword/{configIdParam}")]
        public void SetAudienceOBSIntegrationPassword(string configIdParam, [FromBody] string passParam)
        {
            this.settingsService.SetAudienceOBSIntegrationPassword(configIdParam, passParam);
        }

        // Get saved audience OBS integration password property
        [HttpGet]
        [Route("get/GetAudienceOBSIntegrationPassword/{configIdParam}")]
        public string GetAudienceOBSIntegrationPassword(string configIdParam)
        {
            return this.settingsService.GetAudienceOBSIntegrationPassword(configIdParam);
        }

        #endregion

        #region MatchPlay

        /// <summary>
        /// Stage numbers map onto differently named service properties. Stage1 reads the long cargo
        /// bonus override, Stage2 the auto cargo override and Stage3 the short cargo bonus
        /// override, so route order does not follow property order.
        /// </summary>
        [HttpGet]
        [Route("get/get_OverrideThresholdStage1")]
        public int? OverrideThresholdStage1()
        {
            // A null override passes straight through, and with the default formatters it is
            // answered as 204 No Content rather than a number; clients must tell that apart from
            // an override of 0.
            return this.settingsService.OverrideThresholdCargoBonusLong;
        }

        [HttpGet]
        [Route("get/get_OverrideThresholdStage2")]
        public int? OverrideThresholdStage2()
        {
            return this.settingsService.OverrideThresholdCargoAuto;
        }

        [HttpGet]
        [Route("get/get_OverrideThresholdStage3")]
        public int? OverrideThresholdStage3()
        {
            return this.settingsService.OverrideThresholdCargoBonusShort;
        }

        /// <summary>
        /// The default thresholds are plain ints, so unlike the override routes these always return
        /// a JSON number. They use the same long, auto, short order across Stage1 to Stage3 as the
        /// override routes.
        /// </summary>
        [HttpGet]
        [Route("get/get_DefaultThreshold_Stage1")]
        public int DefaultThreshold_Stage1()
        {
            return this.settingsService.DefaultThreshold_CargoBonus_Long;
        }

        [HttpGet]
        [Route("get/get_DefaultThreshold_Stage2")]
        public int DefaultThreshold_Stage2()
        {
            return this.settingsService.DefaultThreshold_CargoAuto;
        }

        [HttpGet]
        [Route("get/get_DefaultThreshold_Stage3")]
        public int DefaultThreshold_Stage3()
        {
            return this.settingsService.DefaultThreshold_CargoBonus_Short;
        }

        #endregion

        #region FieldSetup

        /// <summary>
        /// Both timeouts are returned as raw ints with no unit conversion; agreeing on the unit is
        /// left to the service and the caller.
        /// </summary>
        [HttpGet]
        [Route("get/get_SignalRServerTimeout")]
        public int SignalRServerTimeout()
        {
            return this.settingsService.SignalRServerTimeout;
        }

        [HttpGet]
        [Route("get/get_SignalRClientHandshakeTimeout")]
        public int SignalRClientHandshakeTimeout()
        {
            return this.settingsService.SignalRClientHandshakeTimeout;
        }

        #endregion

    }
}
