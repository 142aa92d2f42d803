/*
 * Tells software-update blob events from archive-upload ones. SoftwareUpdate is 0, the default.
 */
namespace RALVIDOR.Base.Enums
{
    public enum AzureBlobEventTypes
    {
        SoftwareUpdate,
        ArchiveUpload
    }
}
