/*
 * Swaps a backup team into a playoff alliance of the currently active event, and reverses that
 * swap, by changing the team on qualification stations whose matches have not started.
 * DoNewAlternateSubstitution stores the outgoing team in the alliance's BackupReplacedTeamId,
 * makes the incoming team the alliance's Backup, and reassigns its stations.
 * UndoAlternateSubstitution reads that stored id back, finds the Backup, and reverts both. Undo
 * depends on Do having run first, since it needs the stored id and exactly one Backup on the
 * alliance. Each method opens its own context from eventContextFactory and commits with one
 * SaveChanges at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.DataRepository
{
    public partial class EventWizardRepository : EventBaseRepository, IEventWizardRepository, IEventBaseRepository, IDisposable
    {
        public void DoNewAlternateSubstitution(int allianceNumber, AllianceParticipantType participantTypeOut, int newTeamNumber)
        {
            using IFRCDbEventContext dbe = eventContextFactory();

            var tempOut = dbe.EventParticipants.Where(ep => ep.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId).Where(ep => ep.AllianceNumber == allianceNumber);

            // Single throws if the alliance has no participant of participantTypeOut, or more than
            // one.
            var teamOut = tempOut.Where(ep => ep.AllianceParticipantType == participantTypeOut).Select(ep => ep.RALVIDORTeamId).Single();

            Guid teamOutGuid = teamOut;

            Guid teamInGuid = systemRepository.GetRALVIDORTeamId(newTeamNumber);
            // Get the relevant alliance record and mark it as already substituted, record the replaced team's GUID
            var alliance = dbe.Alliances.Where(a => a.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId).Where(a => a.AllianceNumber == allianceNumber).Single();
            // The incoming team must already have exactly one participant row in the active event.
            // Its alliance number and Backup role are set here, next to the alliance's record of
            // teamOut.
            var info = dbe.EventParticipants.Where(ep => ep.RALVIDORTeamId == teamInGuid).Where(ep => ep.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId).Single();
            alliance.BackupReplacedTeamId = teamOut;
            info.AllianceNumber = allianceNumber;
            info.AllianceParticipantType = AllianceParticipantType.Backup;

            // Every qualification match of the replaced team that has not been played yet must be swapped over
            List<ScheduleDetail> playedQualificationMatches = new List<ScheduleDetail>();

            // Get the list of schedule entries to change
            var scheduleEntries_NOTEVALUATED = from sd in dbe.ScheduleDetails
                                               join ss in dbe.Stations
                                               on sd.RALVIDORScheduleDetailId equals ss.RALVIDORScheduleDetailId
                                               where sd.TournamentLevel == TournamentLevel.Qualification
                                               where ss.RALVIDORTeamId == teamOutGuid
                                               select sd;

            // The join is turned into a list first, so the loop can run its own Matches query for
            // each entry.
            var scheduleEntries = scheduleEntries_NOTEVALUATED.ToList();

            foreach (var sd in scheduleEntries)
            {
                // Determine if the match had played
                var match = dbe.Matches.Where(m => m.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId).OrderBy(m => m.PlayNumber).FirstOrDefault();

                // Only matches that have not played yet are revised
                if (match == null || !match.AutoStartTime.HasValue)
                {
                    // Collects only the unstarted entries. Started entries are not rewritten, so
                    // they keep the outgoing team on their stations.
                    playedQualificationMatches.Add(sd);
                }
            }

            // For each match, take the replaced team out and put the backup team in
            foreach (var sd in playedQualificationMatches)
            {
                // Single throws if the outgoing team holds no station, or two stations, in the
                // same schedule entry.
                var station = dbe.Stations.Where(ss => ss.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId)
                    .Where(ss => ss.RALVIDORTeamId == teamOutGuid).Single();
                station.RALVIDORTeamId = teamInGuid;
            }

            // The alliance, participant and station changes are all committed together in this one
            // call.
            dbe.SaveChanges();
        }

        public void UndoAlternateSubstitution(int allianceNumber)
        {
            using IFRCDbEventContext dbe = eventContextFactory();

            var alliance = dbe.Alliances.Where(x => x.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId).Where(x => x.AllianceNumber == allianceNumber).Single();

            // A null BackupReplacedTeamId means no substitution is recorded, so there is nothing
            // to revert.
            if (alliance.BackupReplacedTeamId == null)
                throw new Exception("No Backup to Undo");

            Guid teamOriginallySubbedOut = (Guid)alliance.BackupReplacedTeamId;

            var allTeamsWithRoles = GetAllTeamsFromEventAsParticipantType(false, true);

            var tempInList = allTeamsWithRoles.Where(x => x.AllianceNumber == allianceNumber).ToList();

            // Single throws unless exactly one team on this alliance holds the Backup role.
            var teamOriginallySubbedIn = tempInList.Single(x => x.AllianceParticipantType == AllianceParticipantType.Backup).RALVIDORTeamId;

            List<ScheduleDetail> playedQualificationMatches = new List<ScheduleDetail>();

            var scheduleEntries_NOTEVALUATED = from sd in dbe.ScheduleDetails
                                               join ss in dbe.Stations
                                               on sd.RALVIDORScheduleDetailId equals ss.RALVIDORScheduleDetailId
                                               where sd.TournamentLevel == TournamentLevel.Qualification
                                               where ss.RALVIDORTeamId == teamOriginallySubbedIn
                                               select sd;
            var scheduleEntries = scheduleEntries_NOTEVALUATED.ToList();

            foreach (var sd in scheduleEntries)
            {
                // Determine if the match had played
                var match = dbe.Matches.Where(m => m.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId).OrderBy(m => m.PlayNumber).FirstOrDefault();

                // If the match had not played, it can be reverted; otherwise the undo is refused
                if (match == null || !match.AutoStartTime.HasValue)
                {
                    playedQualificationMatches.Add(sd);
                }
                else
                {
                    // This is thrown during the scan, before any station changes, so one started
                    // match leaves the substitution fully in place. For example, if the second of
                    // the backup's three entries has started, the first entry's station is never
                    // touched.
                    throw new Exception("Backup has played a match, cannot undo");
                }
            }

            // For each match, we need to undo the replaced team out, put the original replaced team back in
            foreach (var sd in playedQualificationMatches)
            {
                var stationTemp = dbe.Stations.Where(ss => ss.RALVIDORScheduleDetailId == sd.RALVIDORScheduleDetailId).Where(ss => ss.RALVIDORTeamId == teamOriginallySubbedIn)
                    .Single();
                // Each of the backup's stations goes back to the team stored on the alliance, the
                // reverse of the substitution.
                stationTemp.RALVIDORTeamId = teamOriginallySubbedOut;
            }

            var info = dbe.EventParticipants.Where(ep => ep.RALVIDORTeamId == teamOriginallySubbedIn).Where(ep => ep.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId).Single();
            // Clearing both fields removes the backup from the alliance altogether; it is not
            // returned to any earlier role.
            info.AllianceNumber = null;
            info.AllianceParticipantType = null;
            info.ModifiedOn = DateTime.UtcNow;
            info.ModifiedBy = "Undo Backup Robot Wizard";

            // Nulling this lets a new substitution be recorded, and a repeated undo then fails the
            // "No Backup to Undo" check.
            alliance.BackupReplacedTeamId = null;
            alliance.ModifiedBy = "Undo Backup Robot Wizard";
            alliance.ModifiedOn = DateTime.UtcNow;

            // An exception anywhere above skips this call, so the database is left unchanged.
            dbe.SaveChanges();
        }
    }
}
