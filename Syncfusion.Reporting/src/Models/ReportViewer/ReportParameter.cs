/*
 * Describes one report parameter passed to the viewer: its name, prompt text, whether it is
 * nullable, and two string lists holding values and their labels. Both list getters create and
 * store an empty list when the field is null, so callers can add to Values or Labels without
 * assigning them first.
 */
using Syncfusion.Reporting.Models.ReportViewer;
using Syncfusion.Reporting.Shared.Serializer;
using Syncfusion.Reporting.TagHelpers;
using System;
using Microsoft.AspNetCore.Razor.TagHelpers;
using System.Collections.Generic;
using System.ComponentModel;

namespace Syncfusion.Reporting.Models.ReportViewer
{
    /// <summary>
    /// Binds the s-report-parameter element inside sf-report-viewer. Values and Labels are
    /// separate lists, and nothing here keeps their lengths equal.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [HtmlTargetElement("s-report-parameter", ParentTag = "sf-report-viewer")]
    public class ReportParameter : ReportsTagHelper
    {
        #region Fields

        private string name;
        private string prompt;
        /// <summary>
        /// Starts false, so a parameter is not nullable unless the markup sets the nullable
        /// attribute.
        /// </summary>
        private bool nullable = false;
        private List<string> values;
        private List<string> labels;

        #endregion


        #region Properties

        /// <summary>
        /// Sets/gets the parameter name. 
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
        /// Sets/gets the parameter prompt.
        /// </summary>
        [JsonProperty("prompt")]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public string Prompt
        {
            get { return prompt; }
            set { prompt = value; }
        }

        [JsonProperty("nullable")]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public bool Nullable
        {
            get { return nullable; }
            set { nullable = value; }
        }

        [JsonProperty("values")]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public List<string> Values
        {
            get {
                // The assignment inside the return stores the new list, so later reads get the
                // same instance. Setting Values to null only resets it, and the next read yields a
                // fresh empty list.
                if (values == null)
                    return values = new List<string>();
                else
                    return values;
            }
            set { values = value; }
        }

        [JsonProperty("labels")]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [NotifyParentProperty(true)]
        [Bindable(true)]
        public List<string> Labels
        {
            get {
                // Does the same lazy creation as Values, written as a separate store and return,
                // so labels added after a read stay in the field.
                if(labels == null)
                {
                    labels = new List<string>();
                }
                return labels;
            }
            set { labels = value; }
        }
        #endregion
    }
}
