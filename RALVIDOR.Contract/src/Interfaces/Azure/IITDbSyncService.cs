/*
 * Declares sync operations for each data area, combined runs and clearing of holding values. A
 * settable TargetSeason property is the state those calls can share.
 */
using RALVIDOR.Base.WebResources.Models;
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IITDbSyncService
    {
        /// <summary>
        /// Settable, so a caller can choose the season before calling any of the Sync methods.
        /// </summary>
        int TargetSeason { get; set; }

        void SyncAll();
        void SyncBase();
        void SyncNightly();
        void SyncAwards();
        void SyncRegistrations();
        void SyncTeams();
        void SyncRegions();
        void SyncEvents();
        void SyncSeasons();
        void SyncCMPQuals();
        void SyncKeyVolunteers();
        void SyncGameSpecific();

        void ClearHoldingValues();
    }
}
