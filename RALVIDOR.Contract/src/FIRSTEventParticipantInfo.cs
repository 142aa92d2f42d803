using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    //NOTE: DataContracts were created on 10/15/09

    [DataContract]
    public class FIRSTEventParticipantInfo : Info
    {
    }
}
