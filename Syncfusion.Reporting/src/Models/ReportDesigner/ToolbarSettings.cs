/*
 * Holds the designer's toolbar options: whether the toolbar shows, which ToolbarItems it offers,
 * and an optional template id, each written under its JsonProperty name.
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
    /// Designer toolbar settings for s-toolbar-settings inside sf-report-designer. This is a
    /// different class from the viewer's and uses the designer's ToolbarItems enum.
    /// </summary>
    [Serializable]
    [HtmlTargetElement("s-toolbar-settings", ParentTag = "sf-report-designer")]
    public class ToolbarSettings : ReportsTagHelper
    {
        /// <summary>
        /// These defaults match the DefaultValue attributes: every item, the toolbar shown, and an
        /// empty template id rather than null.
        /// </summary>
        private ToolbarItems items = ToolbarItems.All;
        private bool showToolbar = true;
        private string templateId = "";

        /// <summary>
        /// With no HtmlAttributeName, Razor binds this property from the show-toolbar attribute,
        /// its default kebab-case name.
        /// </summary>
        [JsonProperty("showToolbar")]
        [DefaultValue(true)]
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
                if (items != value)
                {
                    items = value;
                }
            }
        }

        [JsonProperty("templateId")]
        [DefaultValue("")]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string TemplateId
        {
            get { return templateId; }
            set { templateId = value; }
        }

        /// <summary>
        /// Returns true only for a non-null, non-empty id: the default "" gives false, as does null
        /// assigned through TemplateId, while an id of at least one character gives true.
        /// </summary>
        public bool ShouldTemplateId()
        {
            return templateId != null && templateId.Length > 0;
        }
    }
}
