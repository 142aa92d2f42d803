using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using System.Xml.Serialization;

namespace RALVIDOR.FieldServer.Web
{
  public class XmlResult : ActionResult
  {
    object objectToSerialize;

    /// <summary>
    /// Initializes a new instance of the <see cref="XmlResult"/> class.
    /// </summary>
    /// <param name="objectToSerialize">The object to serialize to XML.</param>
    public XmlResult(object objectToSerialize)
    {
      this.objectToSerialize = objectToSerialize;
    }

    /// <summary>
    /// Gets the object to be serialized to XML.
    /// </summary>
    public object ObjectToSerialize
    {
      get { return this.objectToSerialize; }
    }

    public override void ExecuteResult(ActionContext context )
    {
      // A null object writes nothing, leaving the response exactly as it already is.
      if (this.objectToSerialize != null)
      {
        // Clears anything already buffered so the body holds only the XML document.
        context.HttpContext.Response.Clear();
        var xs = new System.Xml.Serialization.XmlSerializer(this.objectToSerialize.GetType());
 
        context.HttpContext.Response.ContentType = "text/xml";
        xs.Serialize(context.HttpContext.Response.Body, this.objectToSerialize);
      }
    }
  }
}
