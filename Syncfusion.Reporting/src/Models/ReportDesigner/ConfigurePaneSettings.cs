using Syncfusion.Reporting.ReportDesignerEnums;
using Syncfusion.Reporting.Shared.Serializer;
using Syncfusion.Reporting.TagHelpers;
using System;
using Microsoft.AspNetCore.Razor.TagHelpers;
using System.ComponentModel;

namespace Syncfusion.Reporting.Models.ReportDesigner
{
    /// <summary>
    /// Binds s-configurepane-settings inside sf-report-designer. By default the pane is shown
    /// with all items.
    /// </summary>
    [Serializable]
    [HtmlTargetElement("s-configurepane-settings", ParentTag = "sf-report-designer")]
    public class ConfigurePaneSettings : ReportsTagHelper
    {
        #region Fields

        private ConfigurePaneItems items = ConfigurePaneItems.All;
        private bool showPane = true;

        #endregion

        #region Properties

        /// <summary>
        ///  Sets/gets whether to show the configure pane
        /// </summary>
        [JsonProperty("showPane")]
        [DefaultValue(true)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public bool ShowConfigurePane
        {
            get { return showPane; }
            set { showPane = value; }
        }

        /// <summary>
        /// Sets/gets the configure pane items that needs to view.
        /// </summary>
        [JsonProperty("items")]
        [DefaultValue(ConfigurePaneItems.All)]
        [JsonConverter(typeof(StringEnumConverter))]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public ConfigurePaneItems Items
        {
            get { return items; }
            set
            {
                // The equality check only skips storing an unchanged value.
                if (items != value)
                {
                    items = value;
                }
            }
        }

        #endregion
    }
}
