using System.IO;
using System.Xml.Serialization;

namespace RALVIDOR.Contract.Extensions
{
    public static class SerializeExtensions
    {
        /// <summary>
        /// Reads the XML file at the given path and deserializes it as T with XmlSerializer.
        /// </summary>
        public static T DeSerializeObject<T>(this string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}
