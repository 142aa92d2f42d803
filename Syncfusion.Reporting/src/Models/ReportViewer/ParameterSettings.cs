using Syncfusion.Reporting.Shared.Serializer;
using System;
using System.ComponentModel;
namespace Syncfusion.Reporting.Models.ReportViewer
{
    /// <summary>
    /// A class to include the parameter settings of the Report Viewer.
    /// </summary>
    /// <remarks>
    ///    The tag name for this object is <code> &lt;s-parameterSettings /&gt;</code>.
    /// </remarks>
    [Serializable]
    [Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("s-parameterSettings", ParentTag = "sf-report-viewer")]
    public class ParameterSettings : Syncfusion.Reporting.TagHelpers.ReportsTagHelper
    {
        /// <summary>
        /// The separator used to join multiple values of one parameter. It is a string, so it may
        /// be longer than one character or empty; no length check is made.
        /// </summary>
        private string delimiterChar = ",";
        /// <summary>
        /// Gets or sets a value used as the delimiter char for a parameter multi value.
        /// </summary>
        /// <value>The default value is <code>","</code>.</value>
        [System.ComponentModel.DefaultValue(",")]
        [JsonProperty("delimiterChar")]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string DelimiterChar
        {
            get
            {
                return delimiterChar;
            }
            set
            {
                delimiterChar = value;
            }
        }
        /// <summary>
        /// Sizes are CSS length strings, such as "152px" or "auto", passed to the browser
        /// unchanged. No parsing or validation is done here.
        /// </summary>
        private string popupHeight = "152px";
        /// <summary>
        /// Gets or sets a value used as the popup height for a parameter dropdown.
        /// </summary>
        /// <value>The default value is <code>"152px"</code>.</value>
        [System.ComponentModel.DefaultValue("152px")]
        [JsonProperty("popupHeight")]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string PopupHeight
        {
            get
            {
                return popupHeight;
            }
            set
            {
                popupHeight = value;
            }
        }
        private string popupWidth = "auto";
        /// <summary>
        /// Gets or sets a value used as the popup width for a parameter dropdown.
        /// </summary>
        /// <value>The default value is <code>"auto"</code>.</value>
        [System.ComponentModel.DefaultValue("auto")]
        [JsonProperty("popupWidth")]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string PopupWidth
        {
            get
            {
                return popupWidth;
            }
            set
            {
                popupWidth = value;
            }
        }
        private string itemWidth = "185px";
        /// <summary>
        /// Gets or sets a value used as the item width for the parameters.
        /// </summary>
        /// <value>The default value is <code>"185px"</code>.</value>
		[System.ComponentModel.DefaultValue("185px")]
		[JsonProperty("itemWidth")]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string ItemWidth
        {
            get
            {
                return itemWidth;
            }
            set
            {
                itemWidth = value;
            }
        }
        private string labelWidth = "110px";
        /// <summary>
        /// Gets or sets a value used as the label width for the parameters.
        /// </summary>
        /// <value>The default value is <code>"110px"</code>.</value>
		[System.ComponentModel.DefaultValue("110px")]
		[JsonProperty("labelWidth")]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string LabelWidth
        {
            get
            {
                return labelWidth;
            }
            set
            {
                labelWidth = value;
            }
        }
    }
}
