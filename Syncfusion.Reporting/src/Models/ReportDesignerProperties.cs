using System;
using System.Collections.Generic;
using System.ComponentModel;
using Syncfusion.Reporting.Shared.Serializer;
using Syncfusion.Reporting.TagHelpers;
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace Syncfusion.Reporting.Models
{
    
    
    /// <summary>
    /// Provides all the properties of the report designer
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [HtmlTargetElement("sf-report-designer")]
    [RestrictChildren("s-toolbar-settings", "s-report-item-extensions","s-report-data-extensions")]
    public class ReportDesignerProperties:ReportsTagHelper
    {
        /// <summary>
        /// Returns an anonymous object whose ControlType names the designer type. The base tag
        /// helper reads this object, so the member name ControlType is part of the contract.
        /// </summary>
        protected override object GetControlDetails()
        {
            // Here ReportDesigner means the Syncfusion.Reporting type, fully qualified. That keeps
            // it separate from the Models.ReportDesigner namespace used for the settings classes.
            return new { ControlType = typeof(Syncfusion.Reporting.ReportDesigner) };
        }
      
        /// <summary>
        /// Specifies the service URL to the report designer
        /// </summary>
        [JsonProperty("serviceUrl"), DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ServiceUrl
        {
            get { return this.serviceUrl; }
            set { this.serviceUrl = value; }
        }
              
        /// <summary>
        /// Specifies the language code to localize the report designer text.
        /// </summary>
        [JsonProperty("locale"), DefaultValue("en-US")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Locale
        {
            get { return this.locale; }
            set { this.locale = value; }
        }

        /// <summary>
        /// Enables the actions to perform when the report designer is destroyed
        /// </summary>
        [JsonProperty("destroy"), DefaultValue(null),Category("Events")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Destroy
        {
            get { return this.destroy; }
            set { this.destroy = value; }
        }
      
        /// <summary>
        /// Specifies the path of the report to be opened in the report designer
        /// </summary>
        [JsonProperty("reportPath"), DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ReportPath
        {
            get { return this.reportpath; }
            set { this.reportpath = value; }
        }
       
        /// <summary>
        /// Specifies the ReportServerUrl path in which the reports are stored/to be stored
        /// </summary>
        [JsonProperty("reportServerUrl"), DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ReportServerUrl
        {
            get { return this.reportServerUrl; }
            set { this.reportServerUrl = value; }
        }

        /// <summary>
        /// Specifies the authorization token used for the service requests
        /// </summary>
        [JsonProperty("serviceAuthorizationToken"), DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ServiceAuthorizationToken
        {
            get { return this.serviceAuthorizationToken; }
            set { this.serviceAuthorizationToken = value; }
        }

        /// <summary>
        /// Specifices the settings to show/hide the toolbars
        /// </summary>
        [JsonProperty("toolbarSettings")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Models.ReportDesigner.ToolbarSettings ToolbarSettings
        {
            // Inner property, so the value comes from a child element. RestrictChildren on the
            // class lists s-toolbar-settings as an allowed child tag.
            get { return this.toolbarSettings; }
            set { this.toolbarSettings = value; }
        }

        /// <summary>
        /// Show/hide the configure pane footer section
        /// </summary>
        [JsonProperty("configurePaneSettings")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Models.ReportDesigner.ConfigurePaneSettings ConfigurePaneSettings
        {
            // No matching child tag appears in RestrictChildren, so this is set through the
            // attribute or in code.
            get { return this.configurePaneSettings; }
            set { this.configurePaneSettings = value; }
        }

        /// <summary>
        /// Defines the report type to be created in the report designer
        /// </summary>
        [JsonProperty("reportType"), DefaultValue(Syncfusion.Reporting.ReportDesignerEnums.ReportType.RDL),Shared.Serializer.JsonConverter(typeof(Shared.Serializer.StringEnumConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Syncfusion.Reporting.ReportDesignerEnums.ReportType ReportType
        {
            get { return this.reportType; }
            // Assigning the same value leaves the field unchanged. The guard has no other effect,
            // because nothing else runs on change.
            set
            {
                if (this.reportType != value)
                    this.reportType = value;
            }
        }

        /// <summary>
        /// Defines the permission settings of the report designer
        /// </summary>
        [JsonProperty("permissionSettings")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Models.ReportDesigner.PermissionSettings PermissionSettings
        {
            // No matching child tag appears in RestrictChildren either, so this too is set through
            // the attribute or in code.
            get { return this.permissionSettings; }
            set { this.permissionSettings = value; }
        } 

        /// <summary>
        /// Defines a function to be executed before the ajax request is sent 
        /// </summary> 
        [JsonProperty("ajaxBeforeLoad"), DefaultValue(null),Category("Events")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string AjaxBeforeLoad
        {
            get { return this.ajaxBeforeLoad; }
            set { this.ajaxBeforeLoad = value; }
        }

        /// <summary>
        /// Defines a function to be executed when an ajax request fails
        /// </summary>
        [JsonProperty("ajaxError"), DefaultValue(null),Category("Events")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string AjaxError
        {
            get { return this.ajaxError; }
            set { this.ajaxError = value; }
        }

        /// <summary>
        /// Defines a function to be executed when an ajax request succeds
        /// </summary> 
        [JsonProperty("ajaxSuccess"), DefaultValue(null),Category("Events")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string AjaxSuccess
        {
            get { return this.ajaxSuccess; }
            set { this.ajaxSuccess = value; }
        }

        /// <summary>
        /// Enables the actions to perform when the report designer is created
        /// </summary>
        [JsonProperty("create"), DefaultValue(null),Category("Events")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Create
        {
            get { return this.create; }
            set { this.create = value; }
        }
   
         /// <summary>
        /// Defines a function to be triggered when the open button is clicked
        /// </summary>
        [JsonProperty("openReportClick"), DefaultValue(null),Category("Events")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string OpenReportClick
        {
            get { return this.openReportClick; }
            set { this.openReportClick = value; }
        }

        /// <summary>
        /// Enables the action to perform when the report content is modified in the report editior section
        /// </summary>
        [JsonProperty("reportModified"), DefaultValue(null),Category("Events")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ReportModified
        {
            get { return this.reportModified; }
            set { this.reportModified = value; }
        }

        /// <summary>
        /// Enables the action to perform when the report is opened in the report designer
        /// </summary>
        [JsonProperty("reportOpened"), DefaultValue(null),Category("Events")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ReportOpened
        {
            get { return this.reportOpened; }
            set { this.reportOpened = value; }
        }

        /// <summary>
        /// Enables the action to perform when a report is saved in the report designer
        /// </summary>
        [JsonProperty("reportSaved"), DefaultValue(null),Category("Events")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ReportSaved
        {
            get { return this.reportSaved; }
            set { this.reportSaved = value; }
        }

        /// <summary>
        /// Defines a function to be triggered when the save as button is clicked
        /// </summary>
        [JsonProperty("saveReportClick"), DefaultValue(null),Category("Events")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SaveReportClick
        {
            get { return this.saveReportClick; }
            set { this.saveReportClick = value; }
        }

        /// <summary>
        /// Defines a function to be triggered when a toolbar item is clicked
        /// </summary>
        [JsonProperty("toolbarClick"), DefaultValue(null),Category("Events")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ToolbarClick
        {
            get { return this.toolbarClick; }
            set { this.toolbarClick = value; }
        }
     
        /// <summary>
        /// Defines a function to be executed during the initialization of the toolbar
        /// </summary>
        [JsonProperty("toolbarRendering"), DefaultValue(null),Category("Events")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ToolbarRendering
        {
            get { return this.toolbarRendering; }
            set { this.toolbarRendering = value; }
        }

        /// <summary>
        /// Enables the action to trigger once the current language (locale) in the report category changes in the report designer
        /// </summary>
        [JsonProperty("extensionLocaleChanged"), DefaultValue(null),Category("Events")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ExtensionLocaleChanged
        {
            get { return this.extensionLocaleChanged; }
            set { this.extensionLocaleChanged = value; }
        }

        /// <summary>
        /// Provides the custom report items to be added in the report designer
        /// </summary>
        [JsonProperty("reportItemExtensions")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public List<ReportDesigner.ReportItemExtensionsModule> ReportItemExtensions
        {
            // Filled from s-report-item-extensions children, which is one of the three child tags
            // RestrictChildren allows.
            get { return this.reportItemExtensions; }
            set { this.reportItemExtensions = value; }
        }

        /// <summary>
        /// Provides the custom data extensions to be added in the report designer
        /// </summary>
        [JsonProperty("reportDataExtensions")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public List<ReportDesigner.ReportDataExtensionsModule> ReportDataExtensions
        {
            // Filled from s-report-data-extensions children, which RestrictChildren allows.
            get { return this.reportDataExtensions; }
            set { this.reportDataExtensions = value; }
        }

        /// <summary>
        /// Reflection-based serializers pick this up by its name, so it must stay ShouldSerialize
        /// plus the exact property name. An empty list behaves like null here, and neither emits
        /// reportDataExtensions.
        /// </summary>
        public bool ShouldSerializeReportDataExtensions()
        {
            return (this.reportDataExtensions != null && this.reportDataExtensions.Count > 0);
        }

        /// <summary>
        /// Like the data extensions check, a null or empty list of report items is never written
        /// out.
        /// </summary>
        public bool ShouldSerializeReportItemExtensions()
        {
            return (this.reportItemExtensions != null && this.reportItemExtensions.Count > 0);
        }

        /// <summary>
        /// The name does not match any property, because the property is ToolbarSettings, not
        /// Toolbar. Name-based serializers therefore never call it. It compares the current
        /// settings with a freshly constructed default, so the result depends on what
        /// Utils.PropertyCompare returns when the two are equal.
        /// </summary>
        public bool ShouldSerializeToolbar()
        {
            return Utils.PropertyCompare(ToolbarSettings, new ReportDesigner.ToolbarSettings());
        }

        /// <summary>
        /// Null and empty both suppress locale. Because the field starts as "en-US", it is written
        /// out unless a page clears it.
        /// </summary>
        public bool ShouldSerializeLocale()
        {
            return this.locale != null && this.locale.Length > 0;
        }
        
        /// <summary>
        /// The name carries a lowercase p, so it follows the backing field reportpath rather than
        /// the property ReportPath. Name matching is case-sensitive, so it is not paired with
        /// ReportPath.
        /// </summary>
        public bool ShouldSerializeReportpath()
        {
            return this.reportpath != null && this.reportpath.Length > 0;
        }

        /// <summary>
        /// Null or empty both leave reportServerUrl out of the output.
        /// </summary>
        public bool ShouldSerializeReportServerUrl()
        {
            return this.reportServerUrl != null && this.reportServerUrl.Length > 0;
        }

        /// <summary>
        /// The field defaults to "", which matches DefaultValue(""), so no token is emitted until a
        /// page sets a non-empty one.
        /// </summary>
        public bool ShouldSerializeServiceAuthorizationToken()
        {
            return this.serviceAuthorizationToken != null && this.serviceAuthorizationToken.Length > 0;
        }

        /// <summary>
        /// Null or empty both leave serviceUrl out of the output.
        /// </summary>
        public bool ShouldSerializeServiceUrl()
        {
            return this.serviceUrl != null && this.serviceUrl.Length > 0;
        }

        /// <summary>
        /// Backing fields of the report designer properties
        /// </summary>
        #region PrivateVariables

        private string serviceUrl = null;

        private string reportpath = null;

        /// <summary>
        /// This initial value must match DefaultValue("en-US") on Locale. Otherwise default-aware
        /// serializers would treat an untouched locale as a change.
        /// </summary>
        private string locale = "en-US";

        private string reportServerUrl = null;

        /// <summary>
        /// Starts as "" rather than null, to match DefaultValue("") on ServiceAuthorizationToken.
        /// </summary>
        private string serviceAuthorizationToken = "";

        /// <summary>
        /// Stays null until a page supplies report item extensions. Callers must null-check it
        /// before adding items.
        /// </summary>
        private List<ReportDesigner.ReportItemExtensionsModule> reportItemExtensions = null;

        /// <summary>
        /// Stays null until a page supplies data extensions. Callers must null-check it before
        /// adding items.
        /// </summary>
        private List<ReportDesigner.ReportDataExtensionsModule> reportDataExtensions = null;

        /// <summary>
        /// Created eagerly so pages can set individual toolbar options without building the object.
        /// ShouldSerializeToolbar compares against a new instance of the same type.
        /// </summary>
        private ReportDesigner.ToolbarSettings toolbarSettings = new ReportDesigner.ToolbarSettings();

        /// <summary>
        /// Created eagerly, so ConfigurePaneSettings is never null unless a page assigns null.
        /// </summary>
        private ReportDesigner.ConfigurePaneSettings configurePaneSettings = new ReportDesigner.ConfigurePaneSettings();

        /// <summary>
        /// Created eagerly, so PermissionSettings is never null unless a page assigns null.
        /// </summary>
        private ReportDesigner.PermissionSettings permissionSettings = new ReportDesigner.PermissionSettings();

        /// <summary>
        /// Must match DefaultValue(ReportType.RDL) on ReportType. The enum is serialized by name
        /// through StringEnumConverter.
        /// </summary>
        private ReportDesignerEnums.ReportType reportType = ReportDesignerEnums.ReportType.RDL;

        /// <summary>
        /// The event properties from here on hold the names of client-side handlers as strings.
        /// Null means no handler is emitted for that event.
        /// </summary>
        private string destroy = null;

        private string ajaxBeforeLoad = null;

        private string ajaxError = null;

        private string ajaxSuccess = null;

        private string create = null;

        private string openReportClick = null;

        private string reportModified = null;

        private string reportOpened = null;

        private string reportSaved = null;

        private string saveReportClick = null;

        private string toolbarClick = null;

        private string toolbarRendering = null;

        private string extensionLocaleChanged = null;

        #endregion
    }
}
