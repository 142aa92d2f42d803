using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

namespace Syncfusion.Reporting
{
    /// <summary>
    /// Serializes and deserializes JavaScript Object Notation (JSON) into managed
    /// objects.
    /// </summary>
    internal class JavaScriptSerializer
    {
        #region Public Properties

        /// <summary>
        /// Specifies the maximum length allowed for serialization.
        /// </summary>
        /// <returns>The maximum length that is allowed for serialization.</returns>
        public int MaxJsonLength { get; internal set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Converts an object to a JSON string.
        /// </summary>
        /// <returns>
        /// The serialized JSON string.
        /// </returns>
        /// <param name="obj">A managed object to serialize. </param>
        /// <param name="settings">The serializer settings to use, or null for the defaults.</param>
        internal string Serialize(object obj, JsonSerializerSettings settings = null)
        {
            // A null settings argument makes Json.NET fall back to its default settings;
            // MaxJsonLength is not applied here.
            return JsonConvert.SerializeObject(obj, settings);
        }
        
        /// <summary>
        /// Converts a JSON-formatted string to an object of the specified type.
        /// </summary>
        /// <returns>
        /// The deserialized object.
        /// </returns>
        /// <param name="str">The JSON string to deserialize. </param>
        /// <param name="type">The type to use for deserialization. </param>
        /// <exception cref="T:Newtonsoft.Json.JsonException">The string is invalid.</exception>
        internal object Deserialize(string str, Type type)
        {
            // Invalid JSON throws a Newtonsoft JsonException instead of returning null.
            return JsonConvert.DeserializeObject(str, type);
        }

        /// <summary>
        /// Converts a JSON-formatted string to an object.
        /// </summary>
        /// <returns>The deserialized object.</returns>
        /// <param name="str">The JSON string to deserialize.</param>
        internal object DeserializeObject(string str)
        {
            // With no target type the result is a JToken tree, such as a JObject or JArray, not a
            // dictionary.
            return JsonConvert.DeserializeObject(str);
        }

        #endregion
    }
}
