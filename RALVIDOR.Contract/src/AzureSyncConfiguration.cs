using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// Sync configuration returned by IFMSDataService.GetAzureSyncConfiguration; no member is read.
    /// </summary>
    [DataContract]
    public class AzureSyncConfiguration
    {
    }
}
