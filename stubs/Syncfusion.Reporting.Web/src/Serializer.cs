// Stand-in for Syncfusion.Reporting.Shared.Serializer (Syncfusion's shared ASP.NET Core package): the attributes
// the tag helpers put on their settings, and SerializeObject, which writes a settings object as the JSON the
// client-side control reads (only JsonProperty members, under their names, leaving out nulls and defaults).
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Syncfusion.Reporting.Shared.Serializer
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonPropertyAttribute : Attribute
    {
        public JsonPropertyAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonIgnoreAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class)]
    public class JsonConverterAttribute : Attribute
    {
        public JsonConverterAttribute(Type converterType)
        {
            ConverterType = converterType;
        }

        public Type ConverterType { get; }
    }

    /// <summary>Marks an enum member to be written by name (first letter lower case).</summary>
    public class StringEnumConverter
    {
    }

    /// <summary>Marks a data value to be written as it is.</summary>
    public class DataManagerConverter
    {
    }

    public class SerializeObject
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            NullValueHandling = NullValueHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public string SerializeToJson(object value)
        {
            return JsonConvert.SerializeObject(value, Settings);
        }

        private class Resolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                JsonPropertyAttribute name = member.GetCustomAttributes(typeof(JsonPropertyAttribute), true).Cast<JsonPropertyAttribute>().FirstOrDefault();
                property.Ignored = name == null || member.IsDefined(typeof(JsonIgnoreAttribute), true);
                if (name != null) property.PropertyName = name.PropertyName;
                JsonConverterAttribute converter = member.GetCustomAttributes(typeof(JsonConverterAttribute), true).Cast<JsonConverterAttribute>().FirstOrDefault();
                if (converter?.ConverterType == typeof(StringEnumConverter))
                {
                    property.Converter = new Newtonsoft.Json.Converters.StringEnumConverter { CamelCaseText = true };
                }
                return property;
            }
        }
    }
}
