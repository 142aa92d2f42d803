/*
 * Holds the two designer permissions that the s-permission-settings element sets, one for the data
 * set menu option and one for the data source menu option, each stored in a Permission field and
 * exposed through a property that both the markup and the JSON output name dataSet and dataSource.
 */
using Syncfusion.Reporting.ReportDesignerEnums;
using Syncfusion.Reporting.Shared.Serializer;
using Syncfusion.Reporting.TagHelpers;
using System;
using Microsoft.AspNetCore.Razor.TagHelpers;
using System.ComponentModel;

namespace Syncfusion.Reporting.Models.ReportDesigner
{
    /// <summary>
    /// Binds s-permission-settings inside sf-report-designer. Both permissions start as
    /// Permission.All, so every action is allowed unless the markup narrows it.
    /// </summary>
    [Serializable]
    [HtmlTargetElement("s-permission-settings", ParentTag = "sf-report-designer")]
    public class PermissionSettings : ReportsTagHelper
    {
        #region Fields

        /// <summary>
        /// Starts at Permission.All, the value DefaultValue also declares, so an element that omits
        /// the dataSet attribute keeps full permission.
        /// </summary>
        private Permission dataSetPermission = Permission.All;
        private Permission dataSourcePermission = Permission.All;

        #endregion

        #region Properties

        /// <summary>
        /// Sets/gets the data set menu option permission
        /// </summary>
        [JsonProperty("dataSet")]
        [HtmlAttributeName("dataSet")]
        [DefaultValue(Permission.All)]
        [JsonConverter(typeof(StringEnumConverter))]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public Permission DataSet
        {
            get { return dataSetPermission; }
            set
            {
                // Writes only when the value differs, so assigning the current value again leaves
                // the same end state.
                if (dataSetPermission != value)
                {
                    dataSetPermission = value;
                }
            }
        }

        /// <summary>
        /// Sets/gets the data source menu option permission
        /// </summary>
        [JsonProperty("dataSource")]
        [HtmlAttributeName("dataSource")]
        [DefaultValue(Permission.All)]
        [JsonConverter(typeof(StringEnumConverter))]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public Permission DataSource
        {
            get { return dataSourcePermission; }
            set
            {
                // Uses the same compare-then-assign guard as DataSet, and binds to the dataSource
                // attribute through HtmlAttributeName instead of the default kebab-case name.
                if(dataSourcePermission != value)
                {
                    dataSourcePermission = value;
                }
            }
        }
        #endregion
    }
}
