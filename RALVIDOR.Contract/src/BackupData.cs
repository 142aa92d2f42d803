/*
 * Carries one backup file name as a serializable data contract.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class BackupData 
    {
        [DataMember]
        public string FileName { get; set; }
    }
}
