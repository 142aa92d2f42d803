/*
 * Names two sync groupings, EventsAndTeams and Awards, with values 0 and 1.
 */
namespace RALVIDOR.SyncService.Base
{
    public enum RALVIDORSyncGroups {
        EventsAndTeams,
        Awards
    }
}
