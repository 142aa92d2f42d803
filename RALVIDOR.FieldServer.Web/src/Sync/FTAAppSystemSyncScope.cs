/*
 * Declares the System sync scope type, marked SyncScope, which holds FIRSTEvent, Team and
 * Tournament collections.
 */
using RALVIDOR.Common.Contract.Apps.FTA.Tables;
using SyncCommon;
using System.Collections.Generic;

namespace RALVIDOR.FieldServer.Web.Sync;

[SyncScope]
public class FTAAppSystemSyncScope
{
    private ICollection<FIRSTEvent> firstEvents;
    private ICollection<Team> teams;
    private ICollection<Tournament> tournaments;
}
