namespace Syncfusion.Reporting.TagHelpers
{
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Syncfusion.Reporting.Shared;

    /// <summary>
    /// Handles the Template definition for EJS widget controls
    /// </summary>    
    [HtmlTargetElement("s-content-template")]
    public class ContentTemplate : ReportsTagHelper
    {
        ///<ignore> 
        // To initialize an instance of ContentTemplate class.
        ///</ignore>   
        public ContentTemplate()
        {

        }
    }
}
