using Syncfusion.Reporting.Shared.Serializer;
using Syncfusion.Reporting.TagHelpers;
using System;
using Microsoft.AspNetCore.Razor.TagHelpers;
using System.ComponentModel;

namespace Syncfusion.Reporting.Models.ReportViewer
{
    /// <summary>
    /// Binds the s-data-sources element, valid only inside sf-report-viewer. Name and Value
    /// are written to JSON as "name" and "value".
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [HtmlTargetElement("s-data-sources", ParentTag = "sf-report-viewer")]
    public class ReportDataSource : ReportsTagHelper
    {
        #region Fields

        private string name;
        private object value;

        #endregion


        #region Constructor

        /// <summary>
        /// The parameterless constructor lets the tag helper be built from markup, with both fields
        /// left null until attributes set them.
        /// </summary>
        public ReportDataSource()
        {
        }

        /// <summary>
        /// Sets both fields directly, without going through the property setters.
        /// </summary>
        public ReportDataSource(string name, object value)
        {
            this.name = name;
            this.value = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sets/gets the data source name.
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
        /// Sets/gets the data source value
        /// </summary>
        [JsonProperty("value")]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [JsonConverter(typeof(DataManagerConverter))]
        [Bindable(true)]
        public object Value
        {
            // Value is typed object so any data can be passed; its JSON form comes from
            // DataManagerConverter, not the default serializer.
            get { return this.value; }
            set { this.value = value; }
        }
        #endregion


    }
}
