/*
 * Describes the API index reply: service and package names with their versions, a status text, and
 * the current and highest season numbers. The empty contract namespace keeps the XML element free
 * of a namespace, and the root is named ApiIndex.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Base.ApiResources.Models
{
    [DataContract(Namespace = "", Name = "ApiIndex")]
    [KnownType(typeof(ApiIndexModel))]
    [Serializable]
    public class ApiIndexModel
    {
        [DataMember] public string name { get; set; }
        [DataMember] public string apiVersion { get; set; }
        [DataMember] public string serviceMainifestName { get; set; }
        [DataMember] public string serviceMainifestVersion { get; set; }
        [DataMember] public string codePackageName { get; set; }
        [DataMember] public string codePackageVersion { get; set; }
        [DataMember] public string status { get; set; }
        [DataMember] public int currentSeason { get; set; }
        [DataMember] public int maxSeason { get; set; }
    }
}
