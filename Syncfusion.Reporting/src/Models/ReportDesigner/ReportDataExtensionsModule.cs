using Syncfusion.Reporting.TagHelpers;
using System;
using Microsoft.AspNetCore.Razor.TagHelpers;
using System.ComponentModel;
using Syncfusion.Reporting.Shared.Serializer;

namespace Syncfusion.Reporting.Models.ReportDesigner
{
    /// <summary>
    /// Binds s-report-data-extensions inside sf-report-designer. Each element describes one
    /// data extension by name, class, icon and display text. No field is required or checked here,
    /// so any of them may stay null.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [HtmlTargetElement("s-report-data-extensions", ParentTag = "sf-report-designer")]
    public class ReportDataExtensionsModule : ReportsTagHelper
    {
        #region Fields

        private string name;
        private string className;
        private string imageClass;
        private string displayName;

        #endregion

        #region Properties

        /// <summary>
        /// Sets/gets the extension name. The name will be used to register the extension instance.
        /// </summary>
        [JsonProperty("name")]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        ///  Sets/gets the extension class name. This is used to map the extensions instance for the specified user class.
        /// </summary>
        [JsonProperty("className")]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string ClassName
        {
            get { return className; }
            set { className = value; }
        }

        ///<summary>
        ///Sets/gets the extension icon name
        ///</summary>
        [JsonProperty("imageClass")]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string ImageClass
        {
            get { return imageClass; }
            set { imageClass = value; }
        }

        ///<summary>
        ///Sets/gets the display name
        ///</summary>
        [JsonProperty("displayName")]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
        #endregion
    }
}
