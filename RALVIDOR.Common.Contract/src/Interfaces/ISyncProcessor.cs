using System.Threading.Tasks;

using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Common.Contract.Interfaces
{
    /// <summary>
    /// This object performs sync up and down of data.
    /// </summary>
    public interface ISyncProcessor
    {
        /// <summary>
        /// This method syncs the RALVIDOR customer data to the server (download).  the data is never deleted - 
        /// rows only in deletes are marked as isdeleted
        /// </summary>
        /// <returns></returns>
        Task SyncProcDownload();

        /// <summary>
        /// This method syncs the RALVIDOR Services data to the customer (Upload).
        /// </summary>
        /// <returns></returns>
        Task SyncProcUpload();
    }
}
