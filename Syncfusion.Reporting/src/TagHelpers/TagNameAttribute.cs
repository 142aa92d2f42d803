using System;

namespace Syncfusion.Reporting.TagHelpers
{
    /// <summary>
    /// Holds the tag name assigned to a member.
    /// </summary>
    public class TagNameAttribute : Attribute
    {
        /// <summary>
        /// The name is stored unchecked, so null or empty names are kept as passed.
        /// </summary>
        public TagNameAttribute(string argName)
        {
            TagName = argName;
        }

        public string TagName { get; set; }
    }
}
