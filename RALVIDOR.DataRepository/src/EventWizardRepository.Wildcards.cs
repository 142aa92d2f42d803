/*
 * Reads and writes event-wizard data around championship qualification and wildcards. It reports
 * which teams are prequalified, the latest championship-qualifying award a team earned, and
 * whether wildcard awards exist for the active championship. It also reads the active event's
 * rankings and schedule visibility, and writes a private note recording a MatchMaker run.
 * Event-scoped queries use systemRepository.CurrentlyActiveRALVIDOREventId, and each method opens
 * and disposes its own context. FromFirstEvent converts an event row and, recursively, its child
 * events into the wizard's detail shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using RALVIDOR.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;






namespace RALVIDOR.DataRepository
{
    public partial class EventWizardRepository : EventBaseRepository, IEventWizardRepository
    {
        /// <summary>
        /// These are the team numbers whose HallOfFame prequalification is honored;
        /// GetAllCmpPrequalifiedTeams excludes other HallOfFame rows.
        /// </summary>
        private static readonly int[] preQualifiedHallOfFameTeams = new []{27, 254, 341, 359, 365, 597, 503, 987, 1538, 1816, 1902, 2614, 2834};
        
        /// <summary>
        /// Returns ids of teams with a CMPPreQualified detail, read through the system context. A
        /// detail with any value other than HallOfFame counts, while HallOfFame counts only for
        /// listed teams: team 254 with HallOfFame is included, a HallOfFame team outside the list
        /// is not. The join has no Distinct, so a team with two matching detail rows appears twice.
        /// </summary>
        public List<Guid> GetAllCmpPrequalifiedTeams()
        {
            using (var eventContext = systemContextFactory())
            {
                return (from t in eventContext.Teams join td in eventContext.TeamDetails on t.RALVIDORTeamId equals td.RALVIDORTeamId where td.DetailKey == "CMPPreQualified"
             && (td.DetailValue != "HallOfFame" || preQualifiedHallOfFameTeams.Contains(t.TeamNumber)) 
                    select t.RALVIDORTeamId).ToList();


            }
        }

        /// <summary>
        /// When the team has no championship-qualifying award in the historical view, this returns
        /// an empty WildcardAvailablePositionEventWizard, not null.
        /// </summary>
        public WildcardAvailablePositionEventWizard GetPreviousMeritCmpQualForTeam(Guid RALVIDORTeamId)
        {
            WildcardAvailablePositionEventWizard retval = new WildcardAvailablePositionEventWizard();

            using (var sysContext = systemContextFactory())
            {
                using (var evtContext = eventContextFactory())
                {

                    // When several qualifying awards exist, the one with the highest
                    // DisplayOrderOnline wins. RALVIDORTeamId and TeamNumber are unwrapped with .Value,
                    // so a matched row with a null TeamNumber throws.
                    var item = evtContext.AwardAssignmentsHistoricalView.Where(ha => ha.CMPQualifying == true && ha.RALVIDORTeamId == RALVIDORTeamId).
                            OrderByDescending(ha => ha.DisplayOrderOnline).FirstOrDefault();
                    if (item != null)
                    {
                        retval = new WildcardAvailablePositionEventWizard()
                        {
                            GeneratingAwardName = item.AwardName,
                            GeneratingRALVIDOREventId = item.RALVIDOREventId,
                            GeneratingRALVIDORTeamId = item.RALVIDORTeamId.Value,
                            GeneratingTeamNumber = item.TeamNumber.Value,
                        };
                    }


                }
            }



            return retval;

        }

        /// <summary>
        /// Returns true for any tournament type other than Championship. For a championship it is
        /// true only when the specialty award id resolves and the active event has at least one
        /// assignment of that award. An unresolved id gives false.
        /// </summary>
        public bool WildcardsCalculatedIfRequired()
        {
            if (systemRepository.CurrentlyActiveTournamentType != TournamentType.Championship)
            {
                return true;
            }

            using (var eventContext = eventContextFactory())
            {
                var wildcardGuid = GetRALVIDORAwardIdForSpecialtyAward(false, false, false, true);
                if (!wildcardGuid.HasValue)
                {
                    return false;
                }

                return eventContext.AwardAssignments.Where(a => a.RALVIDORAwardId == wildcardGuid.Value)
                    .Where(a => a.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                    .Any();
            }
        }

        /// <summary>
        /// Returns the active event's rankings, sorted ascending by Ranking.
        /// </summary>
        public List<TeamRanking> GetAllTeamRankings()
        {
            using (var evtContext = eventContextFactory())
            {

                return evtContext.TeamRankings.Where(tr => tr.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                    .OrderBy(tr => tr.Ranking).ToList();
            }
        }

        /// <summary>
        /// Returns IsPublic from the active event's schedule parameters for the given level. The
        /// result is false when no row exists, and SingleOrDefault throws when there is more than
        /// one.
        /// </summary>
        private bool CheckIsTournamentLevelSchedulePubliclyVisible(TournamentLevel tourneyLevel)
        {
            using (var evtContext = eventContextFactory())
            {
                return evtContext.ScheduleParameters
                    .Where(sp => sp.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId)
                    .Where(sp => sp.TournamentLevel == tourneyLevel)
                    .Select(sp => sp.IsPublic)
                    .SingleOrDefault();

            }
        }

        /// <summary>
        /// Adds a private, undeleted note of type RALVIDORMatchMaker for the active event and saves
        /// it at once. The text reads "MatchMaker run for &lt;level&gt; at &lt;UTC time&gt; UTC "
        /// with "(schedule being rerun)" appended on a rerun; the time is formatted with the
        /// current culture.
        /// </summary>
        public void InsertMatchMakerNote(TournamentLevel tournamentLevel, bool rerun)
        {
            using (var eventContext = eventContextFactory())
            {
                string txt = $"MatchMaker run for {tournamentLevel} at {DateTime.UtcNow} UTC ";
                txt += (rerun ? "(schedule being rerun)" : string.Empty);
                var newNote = new EventNote()
                {
                    RALVIDOREventNoteId = Guid.NewGuid(),
                    RALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId,
                    EventNoteType = EventNoteTypes.RALVIDORMatchMaker.ToString(),
                    Note = txt,
                    IsPrivate = true,
                    IsDeleted = false,
                    CreatedBy = "MatchRepo Insert Timeout",
                    CreatedOn = DateTime.UtcNow,
                    ModifiedOn = DateTime.UtcNow,
                };

                eventContext.EventNotes.Add(newNote);
                eventContext.SaveChanges();

            }
        }



        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static EventDetailEventWizard FromFirstEvent(DataModel.TablesV1.FIRSTEvent e)
        {
            EventDetailEventWizard newevt = new EventDetailEventWizard();
            newevt.RALVIDOREventId = e.RALVIDOREventId;
            newevt.EventCode = e.Tournament.TournamentCode;
            newevt.EventName = e.EventName;
            // Location reads "City, State Country", for example "Austin, TX USA".
            newevt.Location = e.City + ", " + e.StateProv + " " + e.Country;
            newevt.City = e.City;
            newevt.State = e.StateProv;
            newevt.Country = e.Country;
            newevt.Venue = e.Venue;
            newevt.StartDate = e.StartDate;
            newevt.EndDate = e.EndDate;
            newevt.SelectionType = e.AllianceSelectionType;
            newevt.AllianceCount = e.AllianceCount;
            newevt.TournamentType = e.Tournament.TournamentType;
            newevt.WasAddedFromUI = e.WasAddedFromUI;

            // This recurses through ChildEvents so the whole event tree is converted. e.Tournament
            // and e.ChildEvents must be non-null on every level, or the conversion throws.
            newevt.ChildEvents = e.ChildEvents.Select(FromFirstEvent).ToList();

            return newevt;
        }

    }
}
