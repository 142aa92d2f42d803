/*
 * Declares two parameterless, void operations named for download and upload passes.
 */
namespace RALVIDOR.SyncService.Base.Interfaces
{
    public interface ISyncProcessor
    {
        void SyncProcDownload();
        void SyncProcUpload();
    }
}
