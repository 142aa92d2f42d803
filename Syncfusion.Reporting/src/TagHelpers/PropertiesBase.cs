using System;
using System.ComponentModel;

using Syncfusion.Reporting.Shared.Serializer;

namespace Syncfusion.Reporting.TagHelpers
{
    /// <summary>
    /// Handles the property base for all tag helpers
    /// </summary>
    [Serializable]
    public class PropertiesBase : ReportsTagHelper
    {
        /// <summary>
        /// Create and Destroy start as null, matching their DefaultValue(null), while CssClass
        /// starts as an empty string to match DefaultValue("").
        /// </summary>
        private string create = null;
        private string destroy = null;
        private string cssClass = string.Empty;

        public PropertiesBase()
        {
            
        }

        /// <summary>
        ///  Triggers when the widget creation is initialized and return the current model.
        /// </summary>
        [JsonProperty("create")]
        [DefaultValue(null)]
        public string Create
        {
            // The getters and setters store values as given, so null, empty or duplicate class
            // names pass through unchanged.
            get { return create; }
            set { create = value; }
        }
        /// <summary>
        ///  Triggers before the widget destroy action is triggered on client side.
        /// </summary>
        [JsonProperty("destroy")]
        [DefaultValue(null)]
        public string Destroy
        {
            get { return destroy; }
            set { destroy = value; }
        }
        /// <summary>
        /// Accepts additional CSS class name for styling each report component.
        /// </summary>
        [JsonProperty("cssClass")]
        [DefaultValue("")]
        public string CssClass
        {
            // CssClass may be null if a caller sets it so, even though its default is empty.
            get { return cssClass; }
            set { cssClass = value; }
        }

    }
}
