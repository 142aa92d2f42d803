/*
 * Distinguishes upload jobs from download jobs; Upload is 0, the default value.
 */
namespace RALVIDOR.SyncService.Base.Enums
{
    public enum SyncJobType {
        Upload,
        Download
    }
}
