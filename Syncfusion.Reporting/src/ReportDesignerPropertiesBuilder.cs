namespace Syncfusion.Reporting
{
    using System;
    using System.Collections.Generic;
    using Syncfusion.Reporting.Models.ReportDesigner;
	using Syncfusion.Reporting.ReportDesignerEnums;

    /// <summary>
    /// REpresents the ReportDesignerPropertiesBuilder API used to configure the properties.
    /// </summary>
    public class ReportDesignerPropertiesBuilder : IPropertiesBuilder
    {
        #region Constructors

        /// <summary>
        /// Null when the parameterless constructor is used, and every setter then throws.
        /// </summary>
        private ReportDesigner reportDesigner;
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportDesignerPropertiesBuilder" /> class.
        /// </summary>
        /// <param name="reportDesigner">report designer </param>
        public ReportDesignerPropertiesBuilder(ReportDesigner reportDesigner)
        {
            this.reportDesigner = reportDesigner;
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportDesignerPropertiesBuilder" /> class.
        /// </summary>
        public ReportDesignerPropertiesBuilder()
        {

        }
        #region Public Methods

        /// <summary>
        /// Sets the service URL.
        /// </summary>
        /// <param name="serviceUrl">URL of the service</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ServiceUrl(string serviceUrl)
        {
            reportDesigner.ReportDesignerModel.ServiceUrl = serviceUrl;
            return this;
        }

        /// <summary>
        /// Option to launch the report designer with translate to another language.
        /// </summary>
        /// <param name="locale">locale value</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder Locale(string locale)
        {
            reportDesigner.ReportDesignerModel.Locale = locale;
            return this;
        }

        /// <summary>
        /// Option to load a RDL report while opening the report designer.
        /// </summary>
        /// <param name="reportpath">path of the report</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ReportPath(string reportpath)
        {
            reportDesigner.ReportDesignerModel.ReportPath = reportpath;
            return this;
        }

        /// <summary>
        /// Option to assign URL of report server or report server API to report viewer control.
        /// </summary>
        /// <param name="reportServerUrl">URL of the report server</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ReportServerUrl(string reportServerUrl)
        {
            reportDesigner.ReportDesignerModel.ReportServerUrl = reportServerUrl;
            return this;
        }

        /// <summary>
        /// Option to pass auth token for API.
        /// </summary>
        /// <param name="serviceAuthorizationToken">token details</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ServiceAuthorizationToken(string serviceAuthorizationToken)
        {
            reportDesigner.ReportDesignerModel.ServiceAuthorizationToken = serviceAuthorizationToken;
            return this;
        }

        /// <summary>
        /// To show toolbar option to end-user.
        /// </summary>
        /// <param name="toolbarSettings">toolbar settings</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ToolbarSettings(Action<DesignerToolbarSettingsBuilder> toolbarSettings)
        {
            // A new settings object replaces any earlier one, so a second call drops what the
            // first one configured.
            Syncfusion.Reporting.Models.ReportDesigner.ToolbarSettings obj = new Syncfusion.Reporting.Models.ReportDesigner.ToolbarSettings();
            reportDesigner.ReportDesignerModel.ToolbarSettings = obj;
            Syncfusion.Reporting.DesignerToolbarSettingsBuilder builder = new Syncfusion.Reporting.DesignerToolbarSettingsBuilder(obj);
            // With a null action the toolbar still gets default settings.
            if (toolbarSettings != null)
                toolbarSettings(builder);
            return this;
        }

        /// <summary>
        /// To show configure pane option to end-user.
        /// </summary>
        /// <param name="configurePaneSettings">configure pane settings</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ConfigurePaneSettings(Action<ConfigurePaneSettingsBuilder> configurePaneSettings)
        {
            // Replaces earlier configure pane settings each time it is called.
            Syncfusion.Reporting.Models.ReportDesigner.ConfigurePaneSettings obj = new Syncfusion.Reporting.Models.ReportDesigner.ConfigurePaneSettings();
            reportDesigner.ReportDesignerModel.ConfigurePaneSettings = obj;
            ConfigurePaneSettingsBuilder builder = new ConfigurePaneSettingsBuilder(obj);
            // A null action leaves default settings in place.
            if (configurePaneSettings != null)
                configurePaneSettings(builder);
            return this;
        }

        /// <summary>
        /// Whether to open report viewer in normal or desktop mode.
        /// </summary>
        /// <param name="reportType">Represents canvas mode and desktop report mode in the Report Designer.</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ReportType(ReportType reportType)
        {
            reportDesigner.ReportDesignerModel.ReportType = reportType;
            return this;
        }

        /// <summary>
        /// User permission in the report designer.
        /// </summary>
        /// <param name="permission">Permission Settings</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder PermissionSettings(Action<PermissionSettingsBuilder> permission)
        {
            // Permissions are reset on each call, and a null action leaves the defaults.
            Syncfusion.Reporting.Models.ReportDesigner.PermissionSettings obj = new Syncfusion.Reporting.Models.ReportDesigner.PermissionSettings();
            reportDesigner.ReportDesignerModel.PermissionSettings = obj;
            Syncfusion.Reporting.PermissionSettingsBuilder builder = new Syncfusion.Reporting.PermissionSettingsBuilder(obj);
            if (permission != null)
                permission(builder);
            return this;
        }

        /// <summary>
        /// Sets the ReportDesigner's destroy.
        /// </summary>
        /// <param name="destroy">destroy</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder Destroy(string destroy)
        {
            // Event handlers below are passed as strings naming client-side functions and are
            // stored as given.
            reportDesigner.ReportDesignerModel.Destroy = destroy;
            return this;
        }
        /// <summary>
        /// Sets the ReportDesigner's ajaxBeforeLoad event.
        /// </summary>
        /// <param name="ajaxBeforeLoad">ajax before load event</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder AjaxBeforeLoad(string ajaxBeforeLoad)
        {
            reportDesigner.ReportDesignerModel.AjaxBeforeLoad = ajaxBeforeLoad;
            return this;
        }
        /// <summary>
        /// Sets the ReportDesigner's ajaxError event.
        /// </summary>
        /// <param name="ajaxError">ReportDesigner AjaxError</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder AjaxError(string ajaxError)
        {
            reportDesigner.ReportDesignerModel.AjaxError = ajaxError;
            return this;
        }

        /// <summary>
        /// Sets the ReportDesigner's ajaxSuccess event.
        /// </summary>
        /// <param name="ajaxSuccess">ReportDesigner AjaxSuccess</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder AjaxSuccess(string ajaxSuccess)
        {
            reportDesigner.ReportDesignerModel.AjaxSuccess = ajaxSuccess;
            return this;
        }

        /// <summary>
        /// Triggered when the Report Designer is created.
        /// </summary>
        /// <param name="create">ReportDesigner Create</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder Create(string create)
        {
            reportDesigner.ReportDesignerModel.Create = create;
            return this;
        }

        /// <summary>
        /// Triggered when the report is opened.
        /// </summary>
        /// <param name="openReportClick">report opened</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder OpenReportClick(string openReportClick)
        {
            reportDesigner.ReportDesignerModel.OpenReportClick = openReportClick;
            return this;
        }

        /// <summary>
        /// Triggered when report canvas was modified.
        /// </summary>
        /// <param name="reportModified">ReportModified</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ReportModified(string reportModified)
        {
            reportDesigner.ReportDesignerModel.ReportModified = reportModified;
            return this;
        }

        /// <summary>
        /// Triggered when ReportOpened.
        /// </summary>
        /// <param name="reportOpened">ReportOpened</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ReportOpened(string reportOpened)
        {
            reportDesigner.ReportDesignerModel.ReportOpened = reportOpened;
            return this;
        }

        /// <summary>
        /// Triggered when report is saved.
        /// </summary>
        /// <param name="reportSaved">ReportSaved</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ReportSaved(string reportSaved)
        {
            reportDesigner.ReportDesignerModel.ReportSaved = reportSaved;
            return this;
        }

        /// <summary>
        /// Triggered when Report Designer Toolbar is rendered.
        /// </summary>
        /// <param name="toolbarRendering">ToolbarRendering</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ToolbarRendering(string toolbarRendering)
        {
            reportDesigner.ReportDesignerModel.ToolbarRendering = toolbarRendering;
            return this;
        }

        /// <summary>
        /// Triggered when the export report option was perform.
        /// </summary>
        /// <param name="saveReportClick">Save Report click</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder SaveReportClick(string saveReportClick)
        {
            reportDesigner.ReportDesignerModel.SaveReportClick = saveReportClick;
            return this;
        }

        /// <summary>
        /// Triggered when Toolbar is clicked.
        /// </summary>
        /// <param name="toolbarClick">ToolbarClick</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ToolbarClick(string toolbarClick)
        {
            reportDesigner.ReportDesignerModel.ToolbarClick = toolbarClick;
            return this;
        }

        /// <summary>
        /// Triggered when Extension locale is changed.
        /// </summary>
        /// <param name="extensionLocaleChanged">ExtensionLocaleChanged</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ExtensionLocaleChanged(string extensionLocaleChanged)
        {
            reportDesigner.ReportDesignerModel.ExtensionLocaleChanged = extensionLocaleChanged;
            return this;
        }

        /// <summary>
        /// Option to register report item extension.
        /// </summary>
        /// <param name="reportItemExtensions">ReportItemExtensions</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ReportItemExtensions(Action<ReportItemExtensionBuilder> reportItemExtensions)
        {
            // The builder writes each added extension to the designer model.
            var reportItemExtensionModule = new ReportItemExtensionsModule();
            ReportItemExtensionBuilder builder = new ReportItemExtensionBuilder(reportItemExtensionModule, reportDesigner);
            if (reportItemExtensions != null)
                reportItemExtensions(builder);
            return this;
        }
        /// <summary>
        /// Option to register Report item extension.
        /// </summary>
        /// <param name="reportItemExtensions">ReportItemExtensions</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ReportItemExtensions(List<ReportItemExtensionsModule> reportItemExtensions)
        {
            // The list argument is ignored; the call only returns this builder for chaining.
            return this;

        }

        /// <summary>
        /// Option to register data extension.
        /// </summary>
        /// <param name="reportDataExtensions">ReportDataExtensions</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ReportDataExtensions(Action<ReportDataExtensionBuilder> reportDataExtensions)
        {
            // The builder writes each added extension to the designer model.
            var reportDataExtensionModule = new ReportDataExtensionsModule();
            ReportDataExtensionBuilder builder = new ReportDataExtensionBuilder(reportDataExtensionModule, reportDesigner);
            if (reportDataExtensions != null)
                reportDataExtensions(builder);
            return this;
        }

        /// <summary>
        /// Option to register data extension.
        /// </summary>
        /// <param name="reportDataExtensions">ReportDataExtensions</param>
        /// <returns>Return current instance</returns>
        public ReportDesignerPropertiesBuilder ReportDataExtensions(List<ReportDataExtensionsModule> reportDataExtensions)
        {
            // The list argument is ignored.
            return this;
        }

        /// <summary>
        /// Render 
        /// </summary>
        public void Render()
        {
            // Requires a designer from the constructor; throws otherwise.
            reportDesigner.Render();
        }
        /// <summary>
        /// convert to html string
        /// </summary>
        /// <returns>Return html string</returns>
        public string ToHtmlString()
        {
            return reportDesigner.ToHtmlString();
        }
        #endregion
    }
}
