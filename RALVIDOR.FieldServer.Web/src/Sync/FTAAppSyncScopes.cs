/*
 * Lists three sync scope values: System, Event and EventNote.
 */
namespace RALVIDOR.FieldServer.Web.Sync
{
    public enum FTAAppSyncScopes
    {
        System,
        Event,
        EventNote,
    }
}
