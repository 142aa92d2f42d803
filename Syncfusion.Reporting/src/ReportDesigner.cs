using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Syncfusion.Reporting.Models;
using Syncfusion.Reporting.Models.ReportDesigner;
using Microsoft.AspNetCore.Html;

namespace Syncfusion.Reporting
{
	/// <summary>
	/// ReportDesigner used for getting report designer definition
	/// </summary>
	[Serializable]
    public class ReportDesigner : Control
    {
		private ReportDesignerProperties reportmodel;

		/// <summary>
		/// Serialization of Report designer
		/// </summary>
		public ReportDesignerProperties ReportDesignerModel
		{
			get
			{
				return reportmodel;
			}
			set
			{
				reportmodel = value;
			}
		}

		/// <summary>
		/// Tag Name
		/// </summary>
        public override string TagName
        {
            // The container element is always a div.
            get { return "div"; }
        }

        /// <summary>
        /// Plugin Name
        /// </summary>
        public override string PluginName
        {
            // Name of the client-side plugin that is bound to the container.
            get { return "ejReportDesigner"; }
        }

        /// <summary>
        /// Model Object
        /// </summary>
        protected override object Model
        {
            // This is the object serialized into the startup script; it is null unless it has been
            // set.
            get { return ReportDesignerModel; }
        }

        /// <summary>
        /// Dependant scripts to be rendered.
        /// </summary>
        /// <returns>List of scripts</returns>
        protected override List<string> GetDependentControl()
        {
            // Adds to the base list, so the controls from Control come first.
            List<string> script = base.GetDependentControl();
            // Client controls the designer depends on; duplicates such as BulletGraph are not
            // removed.
            List<string> reportdesigner = new List<string>() {
                "Accordion",
                "AutoComplete",
                "Button",
                "Chart",
                "CheckBox",
                "ColorPicker",
				"DatePicker",
				"DateTimePicker",
				"DateRangePicker",
                "Dialog",
                "Draggable",
                "DropDownList",
                "FileExplorer",
                "Grid",
                "ListBox",
                "ListView",
                "MaskEdit",
                "Menu",
                "RadioButton",
                "ReportViewer",
                "Tab",
                "TimePicker",
                "Toolbar",
                "Tooltip",
                "UploadBox",
                "WaitingPopup",
                "BulletGraph",
                "Splitter",
                "Treeview",
                "SplitButton",
                "CircularGauge",
                "LinearGauge",
                "BulletGraph",
                "Editor",
                "Pager",
                "Slider",
                "Scroller"
            };
            script.AddRange(reportdesigner);
            return script;
        }
		/// <summary>
		/// Initializes the instance of Report designer
		/// </summary>
		public ReportDesigner()
		{
		}

        /// <summary>
        /// Initializes the instance of Report designer
        /// </summary>
        /// <param name="id">id</param>
        public ReportDesigner(string id)
		{
			ID = id;
		}

        /// <summary>
        /// Initializes the instance of Report designer
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="designerModel">designerModel</param>
        public ReportDesigner(string id, ReportDesignerProperties designerModel)
		{
			ID = id;
			reportmodel = designerModel;
		}

		/// <summary>
		/// Create the Report designer container.
		/// </summary>
		/// <param name="controlId">Reportdesigner control Id</param>
		/// <returns>Containter div HTML string</returns>
		public override HtmlString CreateContainer(string controlId)
		{
			// HtmlString marks the markup as already encoded, so Razor will not escape it.
			return new HtmlString(RenderElement(controlId));
		}
		/// <summary>
		/// Build scripts to instantiate the ReportDesigner control.
		/// </summary>
		/// <param name="jsonContent">Json content</param>
		/// <returns>Script content</returns>
		protected override string BuildScriptContent(string jsonContent)
        {
            // Adds nothing to the base script.
            return base.BuildScriptContent(jsonContent);
        }

        /// <summary>
        /// Creates the report designer control container
        /// </summary>
        /// <param name="controlId">id</param>
        public override void RenderControl(string controlId)
        {
            this.Output.Write(this.RenderElement(controlId));
        }

        /// <summary>
        /// Creates the report designer control container
        /// </summary>
        /// <param name="controlId">id</param>
        /// <returns>Control id</returns>
        private string RenderElement(string controlId)
        {
            StringBuilder builder = new StringBuilder();
            // controlId is inserted without encoding; a quote in it would break the attribute. For
            // example "rd1" gives <div id="rd1"></div>.
            builder.Append("<").Append(this.TagName).Append(" id=\"").Append(controlId + "\"").Append("></").Append(TagName).Append(">");
            return builder.ToString();
        }
	}
}
