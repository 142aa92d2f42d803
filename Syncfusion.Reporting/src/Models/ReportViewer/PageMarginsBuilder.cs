/*
 * Lets callers set the four page margins on an existing Margins object in a chain of calls, and
 * defines Margins, which holds top, right, bottom and left as doubles that start at 0. The builder
 * keeps a reference to the Margins it was given and writes each value straight into it, so there
 * is no build step afterwards.
 */
using Syncfusion.Reporting.Shared.Serializer;
using Syncfusion.Reporting.Models.ReportViewer;
using System;
using System.ComponentModel;
namespace Syncfusion.Reporting.Models.ReportViewer
{
   public class PageMarginsBuilder
	{
		    /// <summary>
		    /// The constructor overwrites this field, so the Margins created here is never written
		    /// to by the builder.
		    /// </summary>
		    private Margins PageMargins = new Margins();

            public PageMarginsBuilder(Margins pageMargins)
            {
                // Keeps the caller's object itself, not a copy, so the later Top, Right, Bottom
                // and Left calls change that same Margins; a null argument makes those calls
                // throw.
                PageMargins = pageMargins;
            }
            public PageMarginsBuilder Top(double value)
            {
                PageMargins.Top = value;
                // Returning this lets calls chain: new PageMarginsBuilder(m).Top(10).Left(5) sets
                // m.Top to 10 and m.Left to 5 and leaves Right and Bottom unchanged.
                return this;
            }
            public PageMarginsBuilder Right(double value)
            {
                PageMargins.Right = value;
                return this;
            }
            public PageMarginsBuilder Bottom(double value)
            {
                PageMargins.Bottom = value;
                return this;
            }
            public PageMarginsBuilder Left(double value)
            {
                PageMargins.Left = value;
                return this;
            }
	}

	/// <summary>
	/// A class to include the page margins of the Report Viewer.
	/// </summary>
	/// <remarks>
	///    The tag name for this object is <code> &lt;s-margins /&gt;</code>.
	/// </remarks>
	[Serializable]
	[Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement( "s-margins", ParentTag = "sf-report-viewer" )]
	public class Margins : Syncfusion.Reporting.TagHelpers.ReportsTagHelper
    {
		/// <summary>
		/// None of the four setters checks its range, so negative or fractional values are stored
		/// exactly as given.
		/// </summary>
		private double top = 0;
		[JsonProperty("top")]
        [System.ComponentModel.DefaultValue(0.0d)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Top
		{
			get
			{
			return top;
			}
			set
			{
				top = value;
			}
		}
		
		private double right = 0;
		[JsonProperty("right")]
        [System.ComponentModel.DefaultValue(0.0d)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Right
		{
			get
			{
			return right;
			}
			set
			{
				right = value;
			}
		}

		private double bottom = 0;
		[JsonProperty("bottom")]
        [System.ComponentModel.DefaultValue(0.0d)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Bottom
		{
			get
			{
			return bottom;
			}
			set
			{
				bottom = value;
			}
		}

		private double left = 0;
				[JsonProperty("left")]
                [System.ComponentModel.DefaultValue(0.0d)]
                [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
                public double Left
		{
			get
			{
			return left;
			}
			set
			{
				left = value;
			}
		}
	}
}
