using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Syncfusion.Reporting.ReportViewerEnums;
using Syncfusion.Reporting.Shared.Serializer;


namespace Syncfusion.Reporting.Models.ReportViewer
{ 
	#region ReportViewer - Export Settings
	/// <summary>
    /// A class to include the export settings of the Report Viewer.
    /// </summary>
    /// <remarks>
    ///    The tag name for this object is <code> &lt;s-export-settings /&gt;</code>.
    /// </remarks>
    [Serializable]
	[Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement( "s-export-settings", ParentTag = "sf-report-viewer" )]
	public class ExportSettings : Syncfusion.Reporting.TagHelpers.ReportsTagHelper
    {

		/// <summary>
		/// All is the default, so every export format is offered unless this is narrowed.
		/// </summary>
		private ExportOptions exportOptions = ExportOptions.All;
		    /// <summary>
		    /// Gets or sets a value indicating whether the ExportOptions of the control.
		    /// </summary>
		    /// <value>The default value is "All".</value>
		    [System.ComponentModel.DefaultValue(ReportViewerEnums.ExportOptions.All)]
		    [JsonProperty("exportOptions")]
		    [JsonConverter(typeof(StringEnumConverter))]
		    [MergableProperty(false)]
		    [NotifyParentProperty(true)]
		    [Bindable(true)]
		    public ReportViewerEnums.ExportOptions ExportOptions
		    {
		        get
		        {
		            return exportOptions;
		        }
		        set
		        {
		            if (exportOptions != value)
		            {
		                exportOptions = value;
		            }
		        }
		     }

		/// <summary>
		/// The C# property is named ExcelFormat, but the field is excelVersion and the JSON key is
		/// excelFormat. Keep the key the same if either name is changed.
		/// </summary>
		private ExcelFormats excelVersion = ExcelFormats.Excel97to2003;
		    /// <summary>
		    /// Gets or sets a value indicating whether the ExcelFormat of the control.
		    /// </summary>
		    /// <value>The default value is "Excel97to2003".</value>
		    [System.ComponentModel.DefaultValue(ReportViewerEnums.ExcelFormats.Excel97to2003)]
		    [JsonProperty("excelFormat")]
		    [JsonConverter(typeof(StringEnumConverter))]
		    [MergableProperty(false)]
		    [NotifyParentProperty(true)]
		    [Bindable(true)]
		    public ReportViewerEnums.ExcelFormats ExcelFormat
		    {
		        get
		        {
		            return excelVersion;
		        }
		        set
		        {
		            if (excelVersion != value)
		            {
		                excelVersion = value;
		            }
		        }
		     }
		    
		private WordFormats wordFormatType = WordFormats.Doc;
		    /// <summary>
		    /// Gets or sets a value indicating whether the WordFormat of the control.
		    /// </summary>
		    /// <value>The default value is "Doc".</value>
		    [System.ComponentModel.DefaultValue(ReportViewerEnums.WordFormats.Doc)]
		    [JsonProperty("wordFormat")]
		    [JsonConverter(typeof(StringEnumConverter))]
		    [MergableProperty(false)]
		    [NotifyParentProperty(true)]
		    [Bindable(true)]
		    public ReportViewerEnums.WordFormats WordFormat
		    {
		        get
		        {
		            return wordFormatType;
		        }
		        set
		        {
		            if (wordFormatType != value)
		            {
		                wordFormatType = value;
		            }
		        }
		     }

		/// <summary>
		/// Starts as an empty list even though the attribute declares null as the default.
		/// Assigning null through the setter is allowed and is not replaced.
		/// </summary>
		private List<string> customItems = new List<string>();
				/// <summary>
                /// Gets or sets a value indicating whether the CustomItems of the control.
                /// </summary>
                /// <value>The default value is "null".</value>
                [System.ComponentModel.DefaultValue(null)]
                [JsonProperty("customItems")]
                [MergableProperty(false)]
                [NotifyParentProperty(true)]
                [Bindable(true)]
                public List<string> CustomItems
                {
                    get
                    {
                        return customItems;
                    }
                    set
                    {
                        customItems = value;
                    }
                 }
	}
	#endregion ReportViewer - Export Settings
}
