using System;
using System.ComponentModel;
using Syncfusion.Reporting.ReportViewerEnums;
using Syncfusion.Reporting.Shared.Serializer;


namespace Syncfusion.Reporting.Models.ReportViewer
{ 
	#region ReportViewer - Page Settings
	/// <summary>
    /// A class to include the page settings of the Report Viewer.
    /// </summary>
    /// <remarks>
    ///    The tag name for this object is <code> &lt;s-page-settings /&gt;</code>.
    /// </remarks>
    [Serializable]
	[Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement( "s-page-settings", ParentTag = "sf-report-viewer" )]
	public class PageSettings : Syncfusion.Reporting.TagHelpers.ReportsTagHelper
    {
		private Orientation orientation = Orientation.Portrait;
		    /// <summary>
		    /// Gets or sets a value indicating whether the Orientation of the control.
		    /// </summary>
		    /// <value>The default value is "Portrait".</value>
		    [System.ComponentModel.DefaultValue(ReportViewerEnums.Orientation.Portrait)]
		    [JsonProperty("orientation")]
		    [JsonConverter(typeof(StringEnumConverter))]
		    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		    public ReportViewerEnums.Orientation Orientation
		    {
		        get
		        {
		            return orientation;
		        }
		        set
		        {
		            if (orientation != value)
		            {
		                orientation = value;
		            }
		        }
		     }

		/// <summary>
		/// A3 is the default paper size, and the serialized value is the enum name.
		/// </summary>
		private PaperSize paperSize = PaperSize.A3;
		    /// <summary>
		    /// Gets or sets a value indicating whether the PaperSize of the control.
		    /// </summary>
		    /// <value>The default value is "A3".</value>
		    [System.ComponentModel.DefaultValue(ReportViewerEnums.PaperSize.A3)]
		    [JsonProperty("paperSize")]
		    [JsonConverter(typeof(StringEnumConverter))]
		    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		    public ReportViewerEnums.PaperSize PaperSize
		    {
		        get
		        {
		            return paperSize;
		        }
		        set
		        {
		            if (paperSize != value)
		            {
		                paperSize = value;
		            }
		        }
		     }
		    
		/// <summary>
		/// Height and width default to 0. There is no validation, so negative values go through
		/// unchanged.
		/// </summary>
		private double height = 0d;
		    /// <summary>
		    /// Gets or sets a value indicating whether the Height of the control.
		    /// </summary>
		    /// <value>The default value is "0d".</value>
		    [System.ComponentModel.DefaultValue(0d)]
		    [JsonProperty("height")]
		    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		    public double Height
		    {
		        get
		        {
		            return height;
		        }
		        set
		        {
		            height = value;
		        }
		     }

		private double width = 0d;
		 				/// <summary>
                        /// Gets or sets a value indicating whether the Width of the control.
                        /// </summary>
                        /// <value>The default value is "0d".</value>
                        [System.ComponentModel.DefaultValue(0d)]
                        [JsonProperty("width")]
                        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
                        public double Width
                        {
                            get
                            {
                                return width;
                            }
                            set
                            {
                                width = value;
                            }
                         }

         		/// <summary>
         		/// A separate Margins object is created for each PageSettings instance, so
         		/// instances do not share margins. The attribute declares null as the default,
         		/// while the field actually starts as a non-null object.
         		/// </summary>
         		private Margins margins = new Margins();
         		
                /// <summary>
                /// Gets or sets the Margins property of the control.
                /// </summary>
                /// <value>The default value is <see cref="Syncfusion.Reporting.Models.ReportViewer.Margins"/>.</value>
                [System.ComponentModel.DefaultValue(null)]
                [JsonProperty("margins")]
                [PersistenceMode(PersistenceMode.InnerProperty)]
                [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
                [MergableProperty(false)]
                [NotifyParentProperty(true)]
                public Margins Margins
                {
                    get
                    {
                        return margins;
                    }
                    set
                    {
                        margins = value;
                    }
                 }
	}
	#endregion ReportViewer - Page Settings
}
