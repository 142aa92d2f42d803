using Syncfusion.Reporting.TagHelpers;
using System;
using Microsoft.AspNetCore.Razor.TagHelpers;
using System.ComponentModel;
using Syncfusion.Reporting.Shared.Serializer;

namespace Syncfusion.Reporting.Models.ReportDesigner
{
    /// <summary>
    /// Binds s-report-item-extensions inside sf-report-designer. It has the same four fields
    /// as the data-extension element, plus Category, which picks the group the item is registered
    /// under.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [HtmlTargetElement("s-report-item-extensions", ParentTag = "sf-report-designer")]
    public class ReportItemExtensionsModule : ReportsTagHelper
    {
        #region Fields

        private string name;
        private string className;
        private string imageClass;
        private string displayName;
        private string category;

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

        /// <summary>
        ///Sets/gets the Category in which it will be registered
        ///</summary>
        [JsonProperty("category")]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Category
        {
            get { return category; }
            set { category = value; }
        }
        #endregion
    }
}
