/*
 * Sync scope type for FTAAppEventSyncService. It lists ten table collections: historical event
 * notes, participants, matches, match station statuses and six schedule tables (details,
 * parameters, breaks, cycles, days and stations).
 */
using RALVIDOR.Common.Contract.Apps.FTA.Tables;
using SyncCommon;
using System.Collections.Generic;

namespace RALVIDOR.FieldServer.Web.Sync
{
  [SyncScope]
  public class FTAAppEventSyncScope
  {
    ICollection<EventNoteHistorical> eventNoteHistoricals;
    ICollection<EventParticipant> eventParticipants;
    ICollection<Match> matches;
    ICollection<MatchStationStatus> matchStationStatuses;
    ICollection<ScheduleDetail> scheduleDetails;
    ICollection<ScheduleParameter> scheduleParameters;
    ICollection<ScheduleParameterBreak> scheduleParameterBreaks;
    ICollection<ScheduleParameterCycle> scheduleParamterCycles;
    ICollection<ScheduleParameterDay> scheduleParameterDay;
    ICollection<ScheduleStation> scheduleStation;
  }
}
