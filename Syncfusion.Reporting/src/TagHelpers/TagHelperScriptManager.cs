namespace Syncfusion.Reporting.TagHelpers
{
    using System.IO;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

    /// <summary>
    /// Tag helper definition for ScriptManager
    /// </summary>    
    [HtmlTargetElement("sf-script-manager")]
    public class TagHelperScriptManager : TagHelper
    {
        [HtmlAttributeNotBoundAttribute]
        [ViewContextAttribute]
        public ViewContext ViewContext { get; set; }

        /// <summary>
        /// Process the instance of Syncfusion.Reporting.TagHelpers.TagHelperScriptManager to render its inner HTML content.
        /// </summary>
        /// <param name="context">The Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext of the current tag.</param>
        /// <param name="output">The Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput which contains the result of calling</param>
        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            // ViewContext must be set before Process runs; it is injected by Razor through
            // ViewContextAttribute and cannot be bound from markup.
            EssentialReportingControls report = new EssentialReportingControls(TextWriter.Null, ViewContext.HttpContext);
            // An empty tag name drops the sf-script-manager wrapper, so only the script content is
            // written to the page.
            output.TagName = "";
            // SetHtmlContent writes the script markup without HTML encoding.
            output.Content.SetHtmlContent(report.ScriptManager());
        }
    }
}
