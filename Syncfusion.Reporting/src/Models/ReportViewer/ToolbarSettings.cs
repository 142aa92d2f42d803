/*
 * Holds the viewer's toolbar options: visibility, tooltip display, the ToolbarItems set, a
 * template id, a click string, and lists of custom item and group names. Unlike the designer's
 * toolbar settings, the template id defaults to null, and the two custom lists are created with
 * the object rather than on first read.
 */
using Syncfusion.Reporting.Models.ReportViewer;
using Syncfusion.Reporting.ReportViewerEnums;
using Syncfusion.Reporting.Shared.Serializer;
using Syncfusion.Reporting.TagHelpers;
using System;
using Microsoft.AspNetCore.Razor.TagHelpers;
using System.Collections.Generic;
using System.ComponentModel;

namespace Syncfusion.Reporting.Models.ReportViewer
{
    /// <summary>
    /// Viewer toolbar settings for s-toolbar-settings inside sf-report-viewer. A class with
    /// the same name for the designer binds the same tag under a different parent.
    /// </summary>
    [Serializable]
    [HtmlTargetElement("s-toolbar-settings", ParentTag = "sf-report-viewer")]
    public class ToolbarSettings : ReportsTagHelper
    {
        /// <summary>
        /// Defaults: all items, toolbar and tooltips shown, no click or template value, and two
        /// empty custom lists.
        /// </summary>
        private ToolbarItems items = ToolbarItems.All;
        private bool showToolbar = true;
        private bool showTooltip = true;
        private string click = null;
        private string templateId = null;
        /// <summary>
        /// These lists are created once here and the getters never recreate them, so assigning null
        /// through CustomItems or CustomGroups leaves null for later reads, unlike
        /// ReportParameter's lists.
        /// </summary>
        private List<string> customItems = new List<string>();
        private List<string> customGroups = new List<string>();

        [JsonProperty("showToolbar")]
        [DefaultValue(false)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public bool ShowToolbar
        {
            get { return showToolbar; }
            set { showToolbar = value; }
        }

        [JsonProperty("items")]
        [DefaultValue(ToolbarItems.All)]
        [JsonConverter(typeof(StringEnumConverter))]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public ToolbarItems Items
        {
            get { return items; }
            set
            {
                // Assigns only on change, the same guard as the designer's Items, so the end state
                // equals a plain assignment.
                if (items != value)
                {
                    items = value;
                }
            }
        }

        [JsonProperty("showTooltip")]
        [DefaultValue(true)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public bool ShowTooltip
        {
            get { return showTooltip; }
            set { showTooltip = value; }
        }

        [JsonProperty("templateId")]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string TemplateId
        {
            get { return templateId; }
            set { templateId = value; }
        }

        /// <summary>
        /// Stored as given, with no check or conversion, so a null or empty value is kept
        /// unchanged.
        /// </summary>
        [JsonProperty("click")]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Click
        {
            get { return click; }
            set {
                click = value;
            }
        }

        /// <summary>
        /// The getter returns the field's list itself, so adding through it changes this object's
        /// list directly.
        /// </summary>
        [JsonProperty("customItems")]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public List<string> CustomItems
        {
            get { return customItems; }
            set { customItems = value; }
        }

        [JsonProperty("customGroups")]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public List<string> CustomGroups
        {
            get { return customGroups; }
            set { customGroups = value; }
        }
    }
}
