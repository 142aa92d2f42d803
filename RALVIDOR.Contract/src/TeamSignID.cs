using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// One team sign found on the network, named by the two-digit ID its frames carry ("01" to "06").
    /// </summary>
    [DataContract]
    public class TeamSignID
    {
        [DataMember]
        public string ID { get; set; }
    }
}
