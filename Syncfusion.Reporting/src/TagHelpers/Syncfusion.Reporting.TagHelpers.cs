/*
 * Turns a tree of custom Razor tags into one client-side script call that creates a control from
 * its serialized options. A tag is rendered as a control by RenderControl when no enclosing
 * control has set "IsChild" in context.Items, or when it starts with "sf-" and has an id.
 * RenderControl asks the derived class for the control type, runs the nested tags, and joins their
 * output into a call such as $("#id").Plugin({...});. Each nested tag goes through
 * GetChildContent, serializes itself and returns a JSON fragment that starts with a comma, which
 * the enclosing tag decodes and splices into its own object. Values pass down through
 * context.Items before child content renders. Data passing back up (item types, collected template
 * items, content templates) uses HttpContext.Items under keys of the form "SF" + controlID +
 * "__Name".
 */
namespace Syncfusion.Reporting.TagHelpers
{   
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading.Tasks;

    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Syncfusion.Reporting.Shared;
    using Syncfusion.Reporting.Shared.Serializer;
    using System.Net;
    using System.IO;

    /// <summary>
    /// This class is used for base tag helper.
    /// </summary>
    public class ReportsTagHelper : Microsoft.AspNetCore.Razor.TagHelpers.TagHelper
    {
        #region Properties 

        /// <summary>
        /// One serializer instance handles every JSON conversion of this tag helper's public state:
        /// control options, child fragments, hierarchy objects and data manager arguments.
        /// </summary>
        private SerializeObject convert = new SerializeObject();

        /// <summary>
        /// Control object created by GetControlInstance from the type the derived class reports; it
        /// stays null until that call. RenderControl reads its PluginName and passes it to
        /// CreateElementsAndScripts.
        /// </summary>
        private object control = null;

        /// <summary>
        /// Gets or sets the control ID value.
        /// </summary>
        /// <remarks> This property value is to be set from control tag helper.</remarks>
        protected string ControlID = null;

        /// <summary>
        /// Gets or sets ViewContext.
        /// </summary>
        [Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeNotBoundAttribute]
        [JsonIgnore]
        [Microsoft.AspNetCore.Mvc.ViewFeatures.ViewContext]
        public ViewContext ViewContext { get; set; }

        #endregion

        #region Private methods

        /// <summary>
        /// This method is used to prepare script for control.
        /// </summary>
        /// <param name="currentStr">String builder current string.</param>
        /// <param name="scriptStr">String.</param>
        /// <returns> String builder.</returns>
        private StringBuilder SetHierarchy(StringBuilder currentStr, string scriptStr)
        {

            // For sf-header, sf-footer, subControl                
            string parentTag = this.GetType().GetProperties().Where(ds => ds.PropertyType.Name.Equals(this.GetType().Name)).FirstOrDefault().Name;
            // The key is the first public property whose type name equals this class's name, with
            // its first letter lowered; a property named SubItem gives ",subItem:". FirstOrDefault
            // returns null when there is no such property, and reading .Name then throws, so the
            // class needs a self-typed property.
            currentStr.Append("," + char.ToLowerInvariant(parentTag[0]) + parentTag.Substring(1) + ":");
            var collectionOptionsJson = convert.SerializeToJson(this);
            // The nested fragments are spliced in just before the final closing brace, so {"a":1}
            // with scriptStr ",b:[x]" becomes {"a":1,b:[x]}.
            collectionOptionsJson = (collectionOptionsJson as string).Insert((collectionOptionsJson as string).LastIndexOf("}"), scriptStr);
            return currentStr.Append(collectionOptionsJson);
        }

        /// <summary>
        /// Appends datamanager json.    
        /// </summary>
        /// <param name="currentStr">The StringBuilder.</param>
        /// <returns>String builder. </returns>
        private StringBuilder SetDataManager(StringBuilder currentStr)
        {
            // The serialized options become the argument of a data manager constructor call stored
            // under the dataSource key; no nested fragments are merged here.
            currentStr.Append(",dataSource: ej.DataManager(");
            return currentStr.Append(convert.SerializeToJson(this) + ")");
        }

        /// <summary>
        /// This method is responsible to set child's properties  // For control properties        
        /// </summary>
        /// <param name="tagName">String - Current tagName.</param>
        /// <param name="scriptStr">String - current Script.</param>
        /// <param name="classProperties">List of PropertyInfo - class properties</param>
        /// <param name="collectionClass"> class object.</param>
        /// <param name="output">TagHelper output.</param>
        /// <param name="context">TagHelperContext.</param>
        /// <returns>String.</returns>
        private string SetChildProperty(string tagName, string scriptStr, PropertyInfo[] classProperties, object collectionClass, TagHelperOutput output, TagHelperContext context)
        {
            // controlID is placed in context.Items by RenderControl of the enclosing control, so
            // this method only works beneath a rendered control.
            string controlID = context.Items["controlID"].ToString();
            // collectionClass is the wrapper tag recorded as CollectionDummyClass; a non-null
            // value means this tag is one item of a list.
            var checkItemCollection = collectionClass != null ? true : false;
            string appendAttributes = convert.SerializeToJson(this);
            // Looks for properties of the enclosing class that are typed as this tag helper class.
            var childClasses = classProperties.Where(item => item.PropertyType.Name == this.GetType().Name);
            if (childClasses.Count() > 0)
            {
                // When the enclosing class has such a property, the JSON key comes from that
                // property's JsonPropertyAttribute instead of the camel-cased tag name. The
                // attribute must be present there, because its PropertyName is read without a null
                // check.
                tagName = (childClasses.FirstOrDefault().GetCustomAttribute(typeof(JsonPropertyAttribute)) as JsonPropertyAttribute).PropertyName; 
            }

            string script_attributes = string.Empty;
            string customTag = tagName + ":";
            if (checkItemCollection == true)
            {
                // List items are written as bare objects such as ",{...}" so the wrapper can
                // enclose them all in one array. The item type is left in HttpContext.Items for
                // CompileCollectionProperties to find which list property they belong to.
                customTag = string.Empty;

                // Content item template will use this to bind Json property on HierarchyBinding
                (ViewContext.HttpContext.Items["SF" + controlID + "__ItemType"]) = this.GetType();
            }

            // With nested fragments, the serialized object is reopened and the fragments are
            // appended before a new closing brace.
            if (scriptStr.Length > 0)
            {
                // An empty "{}" object has no member ahead of the first fragment, so that
                // fragment's leading comma is dropped to avoid producing "{,".
                if (appendAttributes == "{}")
                {
                    scriptStr = scriptStr.TrimStart(new char[] { ',' });
                }

                if (!(appendAttributes.LastIndexOf('}') < 0))
                {
                    appendAttributes = appendAttributes.Remove(appendAttributes.LastIndexOf('}'));
                }

                // Example: json {"a":1}, scriptStr ",b:{"c":2}" and tag "pageSettings" give
                // ",pageSettings:{"a":1,b:{"c":2}}". With json "{}" the result is
                // ",pageSettings:{b:{"c":2}}".
                script_attributes = "," + customTag + "{" + appendAttributes.TrimStart(new char[] { '{' }) + scriptStr + "}";
            }
            else
            {
                // Without nested content the serialized object is used as it is, with a closing
                // brace added only if it is missing. For example, ",pageSettings:{"a":1}", or
                // ",{"a":1}" for a list item.
                appendAttributes = appendAttributes.EndsWith("}") ? appendAttributes : appendAttributes + "}";
                script_attributes = "," + customTag + appendAttributes + scriptStr;
            }

            return script_attributes;
        }

        /// <summary>
        /// Creates Element And Scripts.
        /// </summary>       
        /// <param name="Cntrl">Control.</param>
        /// <param name="controlID">Control ID.</param>
        /// <param name="scripts">Scripts.</param>
        /// <returns> Element String. </returns>
        private string CreateElementsAndScripts(object Cntrl, string tagName, string controlID, string scripts)
        {
            // The helper is built over the current HttpContext with a discarding writer, and its
            // JSON pair dictionary receives the script under the key tagName + controlID.
            // Dictionary.Add throws if that key is already in the returned dictionary.
            EssentialReportingControls utility = new EssentialReportingControls(TextWriter.Null, this.ViewContext.HttpContext);
            Dictionary<string, string> resources = utility.GetJsonPair();
            resources.Add(tagName + controlID, scripts.ToString());
            // RenderElement is looked up as a non-public instance method of the control type.
            // Before it runs, this tag helper is assigned to the control's first property typed as
            // this class, so the element is rendered from these options.
            MethodInfo RenderElement_Method = Cntrl.GetType().GetMethod("RenderElement", BindingFlags.NonPublic | BindingFlags.Instance);
            (Cntrl.GetType().GetProperties().Where(ds => ds.PropertyType.Name == this.GetType().Name)).FirstOrDefault().SetValue(Cntrl, this);
            // The control id is the only argument, and the result is converted to the markup
            // string that Process appends unencoded.
            return RenderElement_Method.Invoke(Cntrl, new object[] { controlID }).ToString();
        }

        /// <summary>
        /// Sets the content template.
        /// </summary>
        /// <param name="templateType">The template type.</param>
        /// <param name="controlID">The control ID.</param>
        private void SetContentTemplate(Type templateType, string controlID)
        {
            // Template items collected by nested tags are assigned to the first List<T> property
            // whose element type name matches templateType. The key is then removed from the
            // request items.
            if (this.ViewContext.HttpContext.Items.ContainsKey("SF" + controlID + "__Templates"))
            {
                PropertyInfo templateItems = this.GetType().GetProperties().Where(props => props.PropertyType.Name == "List`1" && props.PropertyType.GetGenericArguments()[0].Name == templateType.Name).FirstOrDefault();
                templateItems.SetValue(this, this.ViewContext.HttpContext.Items["SF" + controlID + "__Templates"]);
                ViewContext.HttpContext.Items.Remove("SF" + controlID + "__Templates");
            }

            // A content template stored by a nested contentTemplate tag is assigned to the first
            // MvcTemplate<T> property and then removed, like the template list above.
            if (this.ViewContext.HttpContext.Items.ContainsKey("SF" + controlID + "__ContentTemplate"))
            {
                (this.GetType().GetProperties().Where(ds => ds.PropertyType.Name == "MvcTemplate`1")).FirstOrDefault().SetValue(this, this.ViewContext.HttpContext.Items["SF" + controlID + "__ContentTemplate"]);
                ViewContext.HttpContext.Items.Remove("SF" + controlID + "__ContentTemplate");
            }
        }

        /// <summary>
        /// Gets the content template.
        /// </summary>
        /// <param name="scriptStr">The script string.</param>
        /// <param name="currentClass">Current class.</param>
        /// <param name="tagName">Tag Name</param>
        /// <param name="templatetype">Template Type.</param>
        /// <param name="controlID">Control ID.</param>
        /// <returns> script.</returns>
        private string GetContentTemplate(string scriptStr, object currentClass, string tagName, Type templatetype, string controlID)
        {    
            // A contentTemplate tag stores its decoded inner markup as a template object instead
            // of producing JSON.
            if (tagName == "contentTemplate")
            {              
                var genericType = typeof(MvcTemplate<>);
                // The type argument comes from the enclosing class's first MvcTemplate<T>
                // property, so the new template has the same T as the property it will fill.
                var typeArgs = (currentClass.GetType().GetProperties().Where(ds => ds.PropertyType.Name == "MvcTemplate`1")).FirstOrDefault().PropertyType.GetGenericArguments();
                var templateType = genericType.MakeGenericType(typeArgs);
                object template = Activator.CreateInstance(templateType);
                template.GetType().GetProperty("TagHelperTemplate").SetValue(template, scriptStr);
                // Items.Add throws if a content template is already stored for this control id. A
                // stored template must therefore be taken by a template item or by
                // SetContentTemplate before the next contentTemplate tag of the same control runs.
                ViewContext.HttpContext.Items.Add("SF" + controlID + "__ContentTemplate", template);
                // Every path of this method returns null, so GetChildContent always suppresses the
                // output of the tags it handles.
                return null;
            }
            else
            {
                // A tag of the template item type takes the pending content template and any
                // nested item list, then records itself in the __TemplateItems list.
                if (this.GetType() == templatetype)
                {
                    var ContentTemplate = ViewContext.HttpContext.Items["SF" + controlID + "__ContentTemplate"];
                    ViewContext.HttpContext.Items.Remove("SF" + controlID + "__ContentTemplate");
                    // The stored value is assigned to ContentTemplate only when one was present;
                    // the key is removed either way.
                    if (ContentTemplate != null)
                        this.GetType().GetProperty("ContentTemplate").SetValue(this, ContentTemplate);

                    var list = typeof(List<>);
                    var constructedListType = list.MakeGenericType(this.GetType());
                    var listInstance = Activator.CreateInstance(constructedListType);
                    // For List class collection
                    PropertyInfo childContent = null;
                    // __ContentTemplateItems holds items collected inside this item's content and
                    // handed over by a nested non-template tag. They go to the first List property
                    // whose element type is this same class.
                    if (ViewContext.HttpContext.Items.ContainsKey("SF" + controlID + "__ContentTemplateItems"))
                    {
                        childContent = this.GetType().GetProperties().Where(props => props.PropertyType.Name == "List`1" && props.PropertyType.GetGenericArguments()[0].Name == this.GetType().Name).FirstOrDefault();
                        childContent.SetValue(this, this.ViewContext.HttpContext.Items["SF" + controlID + "__ContentTemplateItems"]);
                        ViewContext.HttpContext.Items.Remove("SF" + controlID + "__ContentTemplateItems");
                    }

                    // The list is created by the first item and reused by later items until it is
                    // flushed or handed over.
                    if (!ViewContext.HttpContext.Items.ContainsKey("SF" + controlID + "__TemplateItems"))
                    {
                        ViewContext.HttpContext.Items.Add("SF" + controlID + "__TemplateItems", Activator.CreateInstance(constructedListType));
                    }

                    var templateItems = ViewContext.HttpContext.Items["SF" + controlID + "__TemplateItems"];
                    // Add is called through reflection because the list's element type is only
                    // known at run time.
                    MethodInfo miConstructed = templateItems.GetType().GetMethod("Add");
                    miConstructed.Invoke(templateItems, new object[] { this });
                }
                else
                {
                    // A non-template tag around items hands the collected list over as
                    // __ContentTemplateItems. Nested tags finish before this code runs, so the
                    // enclosing template item later picks the list up as its children.
                    if (this.ViewContext.HttpContext.Items.ContainsKey("SF" + controlID + "__TemplateItems"))
                    {
                        this.ViewContext.HttpContext.Items["SF" + controlID + "__ContentTemplateItems"] = this.ViewContext.HttpContext.Items["SF" + controlID + "__TemplateItems"];
                        ViewContext.HttpContext.Items.Remove("SF" + controlID + "__TemplateItems");
                    }
                }

                // When the enclosing class is a different type, the collected items belong to the
                // control itself rather than to another template item. They are appended to
                // __Templates, which SetContentTemplate on the root assigns.
                if (currentClass.GetType() != this.GetType())
                {
                    if (this.ViewContext.HttpContext.Items.ContainsKey("SF" + controlID + "__TemplateItems"))
                    {
                        if (!this.ViewContext.HttpContext.Items.ContainsKey("SF" + controlID + "__Templates"))
                        {
                            var list = typeof(List<>);
                            var constructedListType = list.MakeGenericType(this.GetType());
                            this.ViewContext.HttpContext.Items.Add("SF" + controlID + "__Templates", Activator.CreateInstance(constructedListType));
                        }

                        var templateItems = this.ViewContext.HttpContext.Items["SF" + controlID + "__Templates"];
                        templateItems.GetType().GetMethod("AddRange").Invoke(templateItems, new object[] { this.ViewContext.HttpContext.Items["SF" + controlID + "__TemplateItems"] });
                        ViewContext.HttpContext.Items.Remove("SF" + controlID + "__TemplateItems");
                    }
                }

                // Template tags produce no JSON; their data reaches the root only through
                // HttpContext.Items.
                return null;
            }
        }
  
        /// <summary>
        /// This method is responsible to prepare controls child's contents.
        /// </summary>
        /// <param name="context">TagHelper context.</param>
        /// <param name="output">TagHelper output.</param>
        /// <returns>String builder. </returns>
        private StringBuilder GetChildContent(TagHelperContext context, TagHelperOutput output)
        {
            // Strips one leading "s-" or "sf-" prefix, so "sf-page-settings" becomes
            // "page-settings".
            string tagName = System.Text.RegularExpressions.Regex.Replace(output.TagName, @"^(s\-|sf\-)", string.Empty);
            // Each "-x" becomes "X", then any remaining hyphens are removed: "page-settings"
            // becomes "pageSettings".
            tagName = System.Text.RegularExpressions.Regex.Replace(tagName, @"-([a-z])", m => m.Value.ToUpper()).Replace("-", "");
            // parentTag is the name of the enclosing tag. Overwriting it before the children
            // render makes this tag the parent of its nested tags.
            string parentTag = ((string)context.Items["ParentTag"]).ToString();
            string controlID = context.Items["controlID"].ToString();
            StringBuilder returnElement = new StringBuilder();
            context.Items["ParentTag"] = tagName;
            // ClassHolder is the object whose properties this tag fills. The previous holder is
            // kept, and this tag becomes the holder for nested tags.
            var ClassHolder = context.Items["ClassHolder"];
            context.Items["ClassHolder"] = this;
            var checkCollectionDummyclass = context.Items["CollectionDummyClass"];
            // TemplateType is set by GetControlInstance of the enclosing control, or is null when
            // the control has no template.
            var templateType = context.Items.ContainsKey("TemplateType") ? (Type)context.Items["TemplateType"] : null;

            // Setting HierarchyBinding as subControl     
            var isChild = (this.GetType().GetTypeInfo().BaseType == typeof(ReportsTagHelper) && (this.GetType().GetProperties().Count() == this.GetType().GetTypeInfo().BaseType.GetProperties().Count())) ? true : false;
            // isChild is true for a direct subclass of ReportsTagHelper that declares no public
            // properties of its own. Such a tag acts as a list wrapper: it is recorded as
            // CollectionDummyClass and restores the outer holder. Its items then resolve against
            // the class that owns the list.
            if (isChild)
            {
                context.Items["CollectionDummyClass"] = this;
                context.Items["ClassHolder"] = ClassHolder;
            }
            else
                context.Items["CollectionDummyClass"] = null;

            // Nested tags run here. Reading Result waits for them, so all their writes to
            // HttpContext.Items are done before the lines below read them.
            Task<TagHelperContent> childContent = output.GetChildContentAsync();
            string scriptStr = string.Empty;
            // These are the properties of the enclosing holder, not of this tag, because the
            // fragment fills one of the holder's members.
            PropertyInfo[] classProperties = ClassHolder.GetType().GetProperties();
            if (childContent.Result.IsModified)
                scriptStr = System.Net.WebUtility.HtmlDecode(childContent.Result.GetContent()).Replace("\r\n", "").TrimStart(new char[0]).TrimEnd(new char[0]);
           
            // Only wrapper tags are checked against the template type's declared parent tags.
            bool checkTemplateTag = isChild ? this.CheckTemplateTag(output.TagName, templateType) : false;
               
            // The single | evaluates both operands. Template handling covers contentTemplate tags,
            // wrapper tags listed as parents of the template type, and tags of the template type
            // itself.
            if (tagName == "contentTemplate" | checkTemplateTag || this.GetType() == templateType)
            {
                var childTags =  this.GetContentTemplate(scriptStr, ClassHolder, tagName, templateType, controlID);

                // Content template suppress inner sf- elements
                if (childTags == null)
                    output.SuppressOutput();
                else
                    output.Content.SetContent(childTags);
              
                // Template content normally adds nothing to the script. Processing continues below
                // only when PaneType and TemplateType both exist and name the same type.
                if (tagName == "contentTemplate" || !context.Items.ContainsKey("PaneType"))
                {
                    // A null result leaves Process with the output already suppressed by the
                    // branch above.
                    return null;
                }
                else if (context.Items.ContainsKey("PaneType") && context.Items.ContainsKey("TemplateType"))
                {
                    if (context.Items["TemplateType"].ToString() != context.Items["PaneType"].ToString())
                    {
                        return null;
                    }
                }
            }

            var isChildCollection = false;
            // Only wrapper tags try to enclose their children in a JSON array.
            var childScriptStr = isChild ? this.CompileCollectionProperties(classProperties, tagName, parentTag, scriptStr, controlID) : scriptStr;
            // A changed string means CompileCollectionProperties found a list property and has
            // already built ",key:[...]". That text is used as it is instead of being wrapped
            // again.
            if (childScriptStr != scriptStr && scriptStr.Length > 0)
            {
                isChildCollection = true;
            }

            scriptStr = childScriptStr;
            // A datamanager tag becomes the control's dataSource value rather than a property
            // named after the tag.
            if (tagName == "datamanager")
            {
                returnElement = SetDataManager(returnElement);
            }
            else
            {
                // A tag with the same name as its parent is a nested sub-control serialized under
                // the self-typed property.
                if (parentTag == tagName)
                { 
                // This section is to set sub control properties name as HierarchyBinding
                   returnElement = SetHierarchy(returnElement, scriptStr);
                }
                else
                {    
                    // This section is to process control or child class properties
                    if (!(isChildCollection))
                    {
                        // Ordinary option tags and list items become ",key:{...}" or ",{...}"
                        // fragments.
                        returnElement.Append(this.SetChildProperty(tagName, scriptStr, classProperties, checkCollectionDummyclass, output, context));
                    }
                    else
                        returnElement.Append(scriptStr);
                }
            }

            // The fragment is returned to Process, which writes it as this tag's content for the
            // enclosing tag to read.
            return returnElement;
        }

        /// <summary>
        /// To render control.
        /// </summary>
        /// <param name="context">TagHelper context.</param>
        /// <param name="output">TagHelper output.</param>
        /// <returns> script.</returns>
        private string RenderControl(TagHelperContext context, TagHelperOutput output)
        {
            var _tagName = output.TagName;
            // The id attribute is required here; its value is read directly. It becomes ControlID
            // and the controlID used by every nested tag and every HttpContext.Items key.
            string controlID = ControlID = ((object)context.AllAttributes["id"].Value).ToString(); 
            context.Items["controlID"] = controlID;
            // IsChild makes nested tags take the child path in Process.
            context.Items["IsChild"] = true;
            // The control itself is the first holder, so first-level tags resolve their keys
            // against its properties.
            context.Items["CollectionClassHolder"] = context.Items["ClassHolder"] = this;     
            context.Items["CollectionDummyClass"] = null;
            string formatedtagName = System.Text.RegularExpressions.Regex.Replace(_tagName, @"sf\-", string.Empty);
            // Example: "sf-my-control" becomes "my-control". The \b. pattern lowercases the
            // character after each word boundary, leaving "my-control" unchanged.
            context.Items["ParentTag"] = System.Text.RegularExpressions.Regex.Replace(formatedtagName, @"\b.", m => m.Value.ToLower());

            // This has to run before the script is built, because it creates control and sets
            // TemplateType and PaneType, which the nested tags read.
            this.GetControlInstance( controlID, context, output);

            // DatamanagerInstance
            if (_tagName == "s-data-manager")
            {
                StringBuilder scriptString = new StringBuilder();
                // Builds "window.<id> = <PluginName>(<options json>);" so the instance is
                // reachable by its id.
                scriptString.Append("window." + controlID + " = " + control.GetType().GetProperty("PluginName").GetValue(control) + "(");
                var json = convert.SerializeToJson(this);
                scriptString.Append(json);
                scriptString.Append(");");
                return CreateElementsAndScripts(control, _tagName, controlID, scriptString.ToString());
            }
            else
            {
                // Setting templateItem Plugin

                var templateItem = context.Items.ContainsKey("TemplateType") ? (Type)context.Items["TemplateType"] : null;

                // other controls
                StringBuilder scriptStr = new StringBuilder();
                // Starts "$("#<id>").<PluginName>(" and the options object is appended below.
                scriptStr.Append("$(\"#" + controlID + "\")." + control.GetType().GetProperty("PluginName").GetValue(control) + "(");               
                // Nested tags render here and return their comma-led fragments.
                Task<TagHelperContent> childContent = output.GetChildContentAsync();
                string childTags = "";
                string optionsJson = "";
                var content = childContent.Result;
                StringBuilder attributesScriptsData = new StringBuilder();
                if (content.IsModified)
                {
                    // Child output is decoded and line breaks removed. Then the regex drops bare
                    // wrapper tags such as <sf-items> or </s-items>, whose names are word
                    // characters only, leaving just the fragments.
                    childTags = System.Net.WebUtility.HtmlDecode(content.GetContent()).Replace("\r\n", "");
                    
                    // Suppress control inner sf and s- elements
                    childTags = System.Text.RegularExpressions.Regex.Replace(childTags, @"</sf-\w+>|<sf-\w+>|</s-\w+>|<s-\w+>", "");
                    attributesScriptsData.Append(childTags);
                }

                // For controls
                optionsJson = convert.SerializeToJson(this);

                // Set content template
                this.SetContentTemplate(templateItem, controlID);
                                
                // Example: options {"a":1} and children ",b:{"c":2}" give
                // $("#r1").Plugin({"a":1,b:{"c":2}});. With no options and no children the call is
                // Plugin();.
                if ((optionsJson.ToString() != "{}" || attributesScriptsData.ToString() != ""))
                {
                    if (optionsJson.ToString() == "{}")
                    {
                        // With empty options, leading white space and the first comma of the
                        // children are dropped, so "{" is followed directly by "b:".
                        attributesScriptsData = new StringBuilder(attributesScriptsData.ToString().TrimStart(new char[] { }).TrimStart(new char[] { ',' }));
                    }

                    // Removing the final closing brace reopens the options object so the child
                    // fragments join its members.
                    int index = optionsJson.LastIndexOf("}");
                    if (index > -1)
                        optionsJson = optionsJson.Remove(index);

                    scriptStr.Append(optionsJson);
                    // Trailing commas are trimmed before the object and the call are closed with
                    // "});".
                    scriptStr.Append(attributesScriptsData.ToString().TrimEnd(new char[] { ',' }) + "});");
                }
                else
                    scriptStr.Append(");");

                return CreateElementsAndScripts(control, _tagName, controlID, scriptStr.ToString());
            }
        }

        /// <summary>
        /// This method is responsible to prepare collection object to json. 
        /// </summary>
        /// <param name="classProperties">List of property info.</param>
        /// <param name="tagName">tagname.</param>
        /// <param name="parentTag">parent tag.</param>
        /// <param name="scriptStr">Script String.</param>
        /// <param name="controlID">Control ID.</param>
        /// <returns>String.</returns>
        private string CompileCollectionProperties(PropertyInfo[] classProperties, string tagName, string parentTag, string scriptStr, string controlID)
        {
            // The item type was left by the last list item through SetChildProperty. It is read
            // and removed so a later wrapper does not reuse it.
            Type itemType = null;
            if (ViewContext.HttpContext.Items.ContainsKey("SF" + controlID + "__ItemType"))
            {
                itemType = (Type)ViewContext.HttpContext.Items["SF" + controlID + "__ItemType"];
                ViewContext.HttpContext.Items.Remove("SF" + controlID + "__ItemType");               
            }

            JsonPropertyAttribute jsonAttribute = null;
            if (itemType != null)
            {
                // The first match is a property whose JsonPropertyAttribute name equals the
                // wrapper's camel-cased tag name.
                var itemProperty = classProperties.Where(ds => ds.GetCustomAttributes(typeof(JsonPropertyAttribute), true).Any(val => (val as JsonPropertyAttribute).PropertyName == tagName)).FirstOrDefault();
                if (itemProperty == null)
                {
                    // The second match is a property whose TagNameAttribute value, with its first
                    // two characters dropped and then camel-cased, equals the tag name.
                    itemProperty = classProperties.Where(ds => ds.GetCustomAttributes(typeof(TagNameAttribute), true).Any(val => System.Text.RegularExpressions.Regex.Replace((val as TagNameAttribute).TagName.Remove(0, 2), @"-([a-z])", m => m.Value.ToUpper()).Replace("-", "") == tagName)).FirstOrDefault();
                }

                if (itemProperty == null)
                {
                    // The last fallback is the first IList property carrying a
                    // JsonPropertyAttribute whose element type matches the item type.
                    foreach (var item in classProperties)
                    {
                        if (typeof(System.Collections.IList).IsAssignableFrom(item.PropertyType) && item.GetCustomAttributes(false).Where(item1 => item1.GetType().Name == "JsonPropertyAttribute").Count() > 0)
                        {
                            var itemTypeProp = item.PropertyType.GetGenericArguments()[0];
                            // The element type must equal the item type or the BaseType obtained
                            // through Utils.GetTypeInfo(itemType). Item classes derived from the
                            // list's element type therefore still match.
                            if (itemType == null || (itemTypeProp != itemType && itemTypeProp != Utils.GetTypeInfo(itemType).BaseType))
                            {
                                continue;
                            }

                            var attributes = item.GetCustomAttributes(false);
                            // The attribute is matched by type name, so any attribute class named
                            // JsonPropertyAttribute qualifies.
                            jsonAttribute = attributes.Where(item1 => item1.GetType().Name == "JsonPropertyAttribute").FirstOrDefault() as JsonPropertyAttribute;
                            if (jsonAttribute == null)
                            {
                                continue;
                            }

                            itemProperty = item;
                            break;
                        }
                    }
                }
                else
                {
                    var attributes = itemProperty.GetCustomAttributes(false);
                    jsonAttribute = attributes.Where(item1 => item1.GetType().Name == "JsonPropertyAttribute").FirstOrDefault() as JsonPropertyAttribute;
                }
                

                // Example: ",{"a":1},{"a":2}" with the key "items" becomes ",items:[
                // {"a":1},{"a":2}]".
                if (jsonAttribute != null)
                {
                    scriptStr = scriptStr.Trim().TrimStart(new char[] { ',' });
                    scriptStr = scriptStr.Insert(0, "," + jsonAttribute.PropertyName + ":[   ");
                    scriptStr += "]";
                }  
            }

            // When no item type or no attribute is found, the input comes back unchanged, so
            // GetChildContent treats the tag as a plain property.
            return scriptStr;
        }
  
        /// <summary>
        /// Gets the control instance.  
        /// </summary>
        /// <param name="controlID">The control ID.</param>
        /// <param name="context">The TagHelper context.</param>
        /// <param name="output">The TagHelper output.</param>
        private void GetControlInstance( string controlID, TagHelperContext context,  TagHelperOutput output)
        {
            // Get type and general properties
            MethodInfo obj = this.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Where(item => item.Name == "GetControlDetails" && item.DeclaringType.Name.Equals(this.GetType().Name)).FirstOrDefault();
            // Only a GetControlDetails method declared by the concrete class is used, so a derived
            // tag helper must override one of the overloads; the lookup itself is not checked for
            // null.
            Type type = null;
            object[] parameters = new object[0];
            // A parameterized override receives the tag name with all hyphens removed, so
            // "sf-my-control" becomes "sfmycontrol".
            if (obj.GetParameters().Count() > 0)
                parameters = new object[] { output.TagName.Replace("-", "") };

            // The result is read by reflection. A "type" property is required; "MvcTemplate" and
            // "PaneTemplate" are optional.
            object objResult = obj.Invoke(this, parameters);
            type = (objResult.GetType().GetProperty("type").GetValue(objResult)) as Type;
            // The control type needs a public parameterless constructor for
            // Activator.CreateInstance.
            control = Activator.CreateInstance(type);
            if (objResult.GetType().GetProperty("MvcTemplate") != null)
                context.Items["TemplateType"] = (objResult.GetType().GetProperty("MvcTemplate").GetValue(objResult)) as Type;

            if (objResult.GetType().GetProperty("PaneTemplate") != null)
                context.Items["PaneType"] = (objResult.GetType().GetProperty("PaneTemplate").GetValue(objResult)) as Type;
        }

        /// <summary>
        /// To Check whether the child tags are template tag or not.
        /// Ex: listOptions sf-contentTemplate, no-records sf-contentTemplate
        /// </summary>
        /// <param name="tagName">Tag Name.</param>
        /// <param name="templateType">Type of Template.</param>
        /// <returns> True or false.</returns>
        private bool CheckTemplateTag(string tagName, Type templateType)
        {
            if (templateType != null)
            {
                // An instance is created only to read attributes, so the template type needs a
                // parameterless constructor.
                var templateObj = Activator.CreateInstance(templateType);
                var attributes = templateObj.GetType().GetCustomAttributes(false).Where(item => item.GetType().Name == "HtmlTargetElementAttribute").ToArray();
                foreach (var attribute in attributes)
                {
                    // Compares the raw tag name, prefix included, with the ParentTag of each
                    // HtmlTargetElementAttribute; the first match returns true.
                    if (attribute.GetType().GetProperty("ParentTag").GetValue(attribute).ToString() == tagName)
                        return true;
                }
            }

            // A null template type or no matching parent tag means the tag is not a template
            // wrapper.
            return false;
        }        

        #endregion

        #region public

        /// <summary>
        /// process tag helper in the custom tags reference.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="output">The output.</param>
        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            // Gets the child content as html.
            if (context.Items.ContainsKey("IsChild") && ((object)context.AllAttributes["id"] == null || !output.TagName.StartsWith("sf-")))
            {
                // The child path is taken under an enclosing control when this tag has no id or is
                // not an "sf-" tag. An "sf-" tag with an id nested in a control is rendered as a
                // control of its own.
                StringBuilder returnElement = GetChildContent(context, output);
                // A null result means template content, whose output GetChildContent has already
                // suppressed.
                if (returnElement != null)
                {
                    output.SuppressOutput();
                    // SetContent HTML-encodes the fragment, and the enclosing tag's HtmlDecode
                    // restores it.
                    output.Content.SetContent(returnElement.ToString());
                }
            }
            else
            {
                // The root tag renders the element markup and the script built from all nested
                // fragments.
                string returnElement = RenderControl(context, output);

                // suppressing the main tag content.
                output.SuppressOutput();
                // AppendHtml writes the markup unencoded so the browser receives real elements and
                // script.
                output.Content.AppendHtml(returnElement.ToString());
            }
        }

        /// <summary>
        /// To set control plugin.
        /// </summary>
        /// <returns>Object</returns>
        protected virtual object GetControlDetails()
        {
            // The base returns null; GetControlInstance only picks an override declared by the
            // concrete tag helper, whose result must expose a "type" property.
            return null;
        }

        /// <summary>
        /// For Template
        /// </summary>
        /// <param name="pluginName">Tag Name.</param>
        /// <returns>object.</returns>
        protected virtual object GetControlDetails(string pluginName)
        {
            // This overload receives the hyphen-free tag name and must return the same shape of
            // object as the parameterless version.
            return null;
        }

        #endregion
    }
}
