/*
 * Converts objects to XML text with XmlSerializer and back again. Both directions use
 * Encoding.Default for the bytes, so a string from SerializeObject is read back through the same
 * encoding by DeserializeObject.
 */
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace RALVIDOR.Infrastructure.Extensions
{
    public static class SerailizeExtender
    {
        public static string SerializeObject(this object obj)
        {
            string xmlizedString = string.Empty;
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                // The serializer is built for the runtime type rather than the static type, so a
                // derived instance is written with its own members. A null obj throws at GetType.
                XmlSerializer xs = new XmlSerializer(obj.GetType());
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.Default);
                xs.Serialize(xmlTextWriter, obj);
                // The bytes are decoded with the same Encoding.Default that the writer encoded
                // them with.
                xmlizedString = Encoding.Default.GetString(memoryStream.ToArray());
                memoryStream.Close();
            }
            catch
            {
                throw;
            }
            return xmlizedString;
        }

        /// <summary>
        /// The string is encoded with Encoding.Default before it is parsed as XML of type T, the
        /// type SerializeObject was given.
        /// </summary>
        public static T DeserializeObject<T>(this string xmlbody)
        {

            // The string is turned back into the byte stream the serializer reads. Deserialize
            // throws InvalidOperationException when the XML does not fit T.
            MemoryStream memoryStream = new MemoryStream(Encoding.Default.GetBytes(xmlbody));
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.Default);
            XmlSerializer xs = new XmlSerializer(typeof(T));
            return (T)xs.Deserialize(memoryStream);
        }
    }
}
