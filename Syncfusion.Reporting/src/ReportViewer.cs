using System;
using System.Collections.Generic;
using System.Text;
using Syncfusion.Reporting.Models;
using Microsoft.AspNetCore.Html;

namespace Syncfusion.Reporting
{
	/// <summary>
	/// ReportViewer used for getting report viewer definition
	/// </summary>
	[Serializable]
    public class ReportViewer : Control
    {
		private ReportViewerProperties reportmodel;

		/// <summary>
		/// Serialization of Report viewer
		/// </summary>
		public ReportViewerProperties ReportViewerModel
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
            get { return "div"; }
        }

        /// <summary>
        /// Plugin Name
        /// </summary>
        public override string PluginName
        {
            // Name of the client-side plugin that is bound to the container.
            get { return "ejReportViewer"; }
        }

        /// <summary>
        /// Model Object
        /// </summary>
        protected override object Model
        {
            get { return ReportViewerModel; }
        }

        /// <summary>
        /// Dependant scripts to be rendered.
        /// </summary>
        /// <returns>List of scripts</returns>
        protected override List<string> GetDependentControl()
        {
            List<string> script = base.GetDependentControl();
            script.AddRange(new List<string>() { "ReportViewer", "Toolbar", "DropDownList", "DatePicker", "DateTimePicker", "WaitingPopup", "Dialog" });
            return script;
        }

		/// <summary>
		/// Initializes the instance of Report viewer
		/// </summary>
		public ReportViewer()
		{
		}

        /// <summary>
        /// Initializes the instance of Report viewer
        /// </summary>
        /// <param name="id">id</param>
        public ReportViewer(string id)
		{
			ID = id;
		}

		/// <summary>
		/// Create the Report viewer container.
		/// </summary>
		/// <param name="controlId">Reportviewer control Id</param>
		/// <returns>Containter div HTML string</returns>
		public override HtmlString CreateContainer(string controlId)
		{
			return new HtmlString(RenderElement(controlId));
		}

        /// <summary>
        /// Creates the report viewer control container
        /// </summary>
        /// <param name="controlId">id</param>
        public override void RenderControl(string controlId)
        {
            this.Output.Write(this.RenderElement(controlId));
        }

        /// <summary>
        /// Creates the report viewer control container
        /// </summary>
        /// <param name="controlId">id</param>
        /// <returns>Control id</returns>
        private string RenderElement(string controlId)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<").Append(this.TagName).Append(" id=\"").Append(controlId + "\"").Append("></").Append(TagName).Append(">");
            return builder.ToString();
        }
	}
}
