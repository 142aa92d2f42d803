/*
 * Manages the award assignment slots of the currently active event. It seeds default slots from
 * the system database's award list, resolves specialty award ids, reads assignments through two
 * views for the wizard screens, and updates, inserts or duplicates single slots. A slot is keyed
 * by event id, award id and series number, and series numbers start at 1. Each data method opens
 * its own context from systemContextFactory or eventContextFactory inside a using block and saves
 * before disposing it. Calls share only systemRepository's active event, division, year and
 * tournament type.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Collections.Generic;
using System.Linq;
using RALVIDOR.Common.Contract;
using Autofac;
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.DataModel.ViewsV1;
using System.Data.SqlTypes;
using System.Data.Common;
using System.Data;

namespace RALVIDOR.DataRepository
{
    public partial class EventWizardRepository : EventBaseRepository, IEventWizardRepository
    {
        /// <summary>
        /// Builds every default slot in memory and writes them with one AddRange and one
        /// SaveChanges. If an exception is thrown first, nothing is saved. The award list is
        /// filtered by tourneyType, but the quantity rule below depends on
        /// systemRepository.CurrentlyActiveTournamentType, not on the parameter.
        /// </summary>
        public void InsertDefaultAwardAssignments(TournamentType tourneyType)
        {
            using (var systemDb = systemContextFactory.Invoke())
            using (var eventDb = eventContextFactory.Invoke())
            {
                // Collects the new rows so they can be added as a single batch after all awards
                // are processed.
                var awardAssignments = new List<AwardAssignment>();

                // get current award reference from system DB
                var awardsList = (from a in systemDb.Awards
                                  join s in systemDb.Seasons on a.RALVIDORSeasonId equals s.RALVIDORSeasonId
                                  where s.Year == systemRepository.CurrentlyActiveEventYear //default award list is only supported after Play Launched (change in code in 2023/2024 season).
                                  select a).ToList().Where(x => x.TournamentType == tourneyType).ToList();

                //special code for district award list creation to set award quantities according to the criteria entered
                foreach (var award in awardsList)
                {
                    // Number of series slots to create for this award. Every branch below assigns
                    // it, because the else path is reached only when the name contains one of the
                    // four keywords.
                    int iVal = 0;

                    // District championships may override the quantity of four award kinds with
                    // per-district values. All other tournament types use the award's
                    // DefaultQuantity.
                    if (systemRepository.CurrentlyActiveTournamentType == TournamentType.DistrictChampionship
                        || systemRepository.CurrentlyActiveTournamentType == TournamentType.DistrictChampionshipWithLevels) 
                    {
                        //Lookup district information from system DB
                        FIRSTEvent? firstEventDCMP = systemDb.FIRSTEvents.First(x => x.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId);
                        // First throws if the active event is missing from FIRSTEvents. A missing
                        // district row is allowed, and then every award falls back to
                        // DefaultQuantity. Both lookups repeat for each award and give the same
                        // result each time.
                        District? districtDCMP = systemDb.Districts.FirstOrDefault(x => x.RALVIDORDistrictId == firstEventDCMP.RALVIDORDistrictId);

                        // Pass through for 2023 standard
                        if ((districtDCMP == null) ||
                            (!award.AwardName.Contains("Dean's List") &&
                             !award.AwardName.Contains("Chairman's") &&
                             !award.AwardName.Contains("Engineering Inspiration") &&
                             !award.AwardName.Contains("Rookie All Star")))
                        {
                            // Awards outside the four keyword groups, or any award when no
                            // district was found, keep the quantity from the system award list.
                            iVal = award.DefaultQuantity;
                        }
                        else
                        {
                            // Dean's List
                            if (award.AwardName.Contains("Dean's List"))
                            {
                                // Keywords are tested in a fixed order and matched
                                // case-sensitively, so a name containing more than one keyword
                                // takes the first match. For example, a district with
                                // AwardsDCMPQtyDeansList = 3 gives three Dean's List slots.
                                iVal = districtDCMP.AwardsDCMPQtyDeansList;
                            }
                            else 
                            {
                                //Chairmans or Innovation in Control (2024)
                                if (award.AwardName.Contains("Chairman's")) 
                                { 
                                    iVal = districtDCMP.AwardsDCMPQtyChairmans;
                                }
                                else 
                                {
                                    //Engineering Inspiration
                                    if (award.AwardName.Contains("Engineering Inspiration"))
                                    {
                                        iVal = districtDCMP.AwardsDCMPQtyEngInsp;
                                    }
                                    else 
                                    {
                                        // Rookie All Star
                                        if (award.AwardName.Contains("Rookie All Star")) 
                                        { 
                                            iVal = districtDCMP.AwardsDCMPQtyRookieAS;
                                        }                                       
                                    }
                                } 
                            }
                        }
                    }
                    else 
                    {
                        // Non-district tournaments always take the award's DefaultQuantity.
                        iVal = award.DefaultQuantity;
                    }

                    // Series runs from 1 to iVal, so iVal = 2 yields series 1 and 2. An iVal of
                    // zero or less creates no slots for that award.
                    int i = 0;
                    while (i < iVal)
                    {
                        //loop through the next number of awards
                        awardAssignments.Add(new AwardAssignment
                        {
                            RALVIDORAwardId = award.RALVIDORAwardId,
                            RALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId,
                            Series = i + 1,
                            ReceivedFromJudges = false,
                            IsPublic = false,
                            CreatedBy = "RALVIDOR Default Award Assignment Bot",
                            CreatedOn = DateTime.UtcNow,
                            ModifiedOn = DateTime.UtcNow
                        });

                        i++;
                    }
                }

                // All awards' slots are inserted together, so one save covers the whole default
                // list.
                eventDb.AwardAssignments.AddRange(awardAssignments);
                ((IFMSDbContext)eventDb).SaveChanges();
            }
        }

        /// <summary>
        /// Maps exactly one true flag to a name keyword and returns the matching judged-free team
        /// award id for the active tournament type. No flags, or more than one, returns null
        /// without querying.
        /// </summary>
        public Guid? GetRALVIDORAwardIdForSpecialtyAward(bool winner, bool finalist, bool highRookie, bool wildcard)
        {
            var search = "";
            // Starts as Guid.Empty and is overwritten by the query result, so an empty query
            // result is detected by comparison with the default value.
            var returnVal = new Guid();

            // Each case requires the other three flags to be false. For example, winner and
            // finalist both true falls through to return null.
            if (winner && !finalist && !highRookie && !wildcard) search = "WINNER";
            else if (finalist && !winner && !highRookie && !wildcard) search = "FINALIST";
            else if (highRookie && !winner && !finalist && !wildcard) search = "SEED";
            else if (wildcard && !winner && !finalist && !highRookie) search = "WILDC";
            else return null;

            using (var systemDb = systemContextFactory.Invoke())
            {
                // ToUpper makes the match case-insensitive against the uppercase keyword.
                // SingleOrDefault throws if more than one award of this type and tournament
                // contains the keyword.
                returnVal = systemDb.Awards.Where(a => a.AwardType == AwardType.ForTeam_NotJudged).Where(a => a.TournamentType == systemRepository.CurrentlyActiveTournamentType).Where(a => a.AwardName.ToUpper().Contains(search)).Select(a => a.RALVIDORAwardId).SingleOrDefault();
                // No matching award yields Guid.Empty, which is reported to callers as null.
                if (returnVal == default(Guid))
                {
                    return null;
                }
                else return returnVal;
            }
        }

        /* Award Assignments in Event Wizard screens */
        public List<AwardAssignmentsEventWizard> ViewAwardAssignments()
        {
            // Flattens AwardAssignmentsView rows into wizard DTOs for the active event. The list
            // stays in the order the query returns.
            var returnList = new List<AwardAssignmentsEventWizard>();

            using (var eventDb = eventContextFactory.Invoke())
            {
                List<AwardAssignmentView> awardAssignments = new List<AwardAssignmentView>();

                //Multidivision eventing adjustments
                var currentDivRALVIDOREventId = systemRepository.CurrentlyActiveDivisionRALVIDOREventId;
                // When a division is active, rows of both the parent event and the division are
                // returned in one list. The list is ordered by DisplayOrderUi, although the DTO's
                // DisplayOrder is taken from DisplayOrderOnline.
                if (currentDivRALVIDOREventId != null)
                {
                    awardAssignments = eventDb.AwardAssignmentsView.Where(aa => aa.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId || aa.RALVIDOREventId == currentDivRALVIDOREventId.Value).OrderBy(aa => aa.DisplayOrderUi).ToList();
                }
                else
                {
                    awardAssignments = eventDb.AwardAssignmentsView.Where(aa => aa.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId).OrderBy(aa => aa.DisplayOrderUi).ToList();
                }

                // DisplayOrderOnline null becomes 99 so unordered awards sort last when callers
                // order by DisplayOrder.
                foreach (var a in awardAssignments)
                {
                    returnList.Add(new AwardAssignmentsEventWizard()
                    {
                        RALVIDOREventId = a.RALVIDOREventId,
                        RALVIDORAwardId = a.RALVIDORAwardId,
                        RALVIDORTeamId = a.RALVIDORTeamId,
                        Type = a.AwardType,
                        Day = a.Day,
                        DisplayOrder = a.DisplayOrderOnline ?? 99, //if blank, should send to bottom of list, online version is the main driver for the display order
                        IsPublic = a.IsPublic,
                        ReceivedFromJudges = a.ReceivedFromJudges,
                        CMPQualifying = a.CMPQualifying,
                        AllowManualEntry = a.AllowManualEntry,
                        AwardName = a.AwardName,
                        Series = a.Series,
                        TeamNumber = a.TeamNumber,
                        TeamName = a.TeamNameShort,
                        PersonFirstName = a.FirstName,
                        PersonLastName = a.LastName,
                        Script = a.Script,
                    });
                }
            }

            return returnList;
        }

        public List<AwardAssignmentsEventWizard> ViewJudgeAwardAssignments()
        {
            // Same event and division selection as ViewAwardAssignments but reads
            // AwardAssignmentJudgeView. Each DTO carries ReleasedToScorekeeper in place of
            // IsPublic and ReceivedFromJudges.
            var returnList = new List<AwardAssignmentsEventWizard>();

            using (var eventDb = eventContextFactory.Invoke())
            {
                List<AwardAssignmentJudgeView> awardAssignments = new List<AwardAssignmentJudgeView>();

                //Multidivision eventing adjustments
                var currentDivRALVIDOREventId = systemRepository.CurrentlyActiveDivisionRALVIDOREventId;
                // An active division adds its own rows to the parent event's rows, ordered by
                // DisplayOrderUi.
                if (currentDivRALVIDOREventId != null)
                {
                    awardAssignments = eventDb.AwardAssignmentJudgeView.Where(aa => aa.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId || aa.RALVIDOREventId == currentDivRALVIDOREventId.Value).OrderBy(aa => aa.DisplayOrderUi).ToList();
                }
                else
                {
                    awardAssignments = eventDb.AwardAssignmentJudgeView.Where(aa => aa.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId).OrderBy(aa => aa.DisplayOrderUi).ToList();
                }
                // Missing DisplayOrderOnline maps to 99, as in the non-judge view.
                foreach (var a in awardAssignments)
                {
                    returnList.Add(new AwardAssignmentsEventWizard()
                    {
                        RALVIDOREventId = a.RALVIDOREventId,
                        RALVIDORAwardId = a.RALVIDORAwardId,
                        RALVIDORTeamId = a.RALVIDORTeamId,
                        Type = a.AwardType,
                        Day = a.Day,
                        DisplayOrder = a.DisplayOrderOnline ?? 99, //if blank, should send to bottom of list, online version is the main driver for the display order
                        ReleasedToScorekeeper = a.ReleasedToScorekeeper,
                        CMPQualifying = a.CMPQualifying,
                        AllowManualEntry = a.AllowManualEntry,
                        AwardName = a.AwardName,
                        Series = a.Series,
                        TeamNumber = a.TeamNumber,
                        TeamName = a.TeamNameShort,
                        PersonFirstName = a.FirstName,
                        PersonLastName = a.LastName,
                        Script = a.Script,
                    });
                }
            }

            return returnList;
        }

        /// <summary>
        /// Changes only IsPublic on the slot with this event, award and series. ModifiedBy and
        /// ModifiedOn are left as they were.
        /// </summary>
        public void UpdateAwardExportStatus(Guid RALVIDOREventId, Guid RALVIDORAwardId, int series, bool isPublicParam)
        {
            using (var eventDb = eventContextFactory.Invoke())
            {
                // Single throws when no slot or more than one slot matches the key, so callers
                // must pass an existing slot.
                var award = eventDb.AwardAssignments.Where(aa => aa.RALVIDOREventId == RALVIDOREventId).Where(aa => aa.RALVIDORAwardId == RALVIDORAwardId).Where(aa => aa.Series == series).Single();
                award.IsPublic = isPublicParam;

                ((IFMSDbContext)eventDb).SaveChanges();
            }
        }

        /// <summary>
        /// Upserts the slot keyed by event, award and series, then saves once. SingleOrDefault
        /// throws if the key matches more than one row.
        /// </summary>
        public void UpdateInsertAwardAssignment(Guid RALVIDOREventId, Guid RALVIDORAwardId, int series, Guid? RALVIDORTeamId, string personNameFirst, string personNameLast, string script, bool fromJudges)
        {
            using (var eventDb = eventContextFactory.Invoke())
            {
                var award = eventDb.AwardAssignments.Where(aa => aa.RALVIDOREventId == RALVIDOREventId).Where(aa => aa.RALVIDORAwardId == RALVIDORAwardId).Where(aa => aa.Series == series).SingleOrDefault();

                // No existing slot means a new one is created with the given team, names, script
                // and judges flag.
                if (award == null)
                {
                    // New slots start not public and record only CreatedBy and CreatedOn.
                    var newAward = new AwardAssignment()
                    {
                        RALVIDORAwardId = RALVIDORAwardId,
                        RALVIDOREventId = RALVIDOREventId,
                        Series = series,
                        RALVIDORTeamId = RALVIDORTeamId,
                        FirstName = personNameFirst,
                        LastName = personNameLast,
                        Script = script,
                        ReceivedFromJudges = fromJudges,
                        IsPublic = false,

                        CreatedBy = "EventWizardRepo UpdateInsertAwardAssignment",
                        CreatedOn = DateTime.UtcNow
                    };

                    eventDb.AwardAssignments.Add(newAward);
                }
                else
                {
                    // Every assignment field is overwritten, including with null values, so
                    // passing null clears an existing team or name. IsPublic is left unchanged on
                    // this path.
                    award.RALVIDORTeamId = RALVIDORTeamId;
                    award.FirstName = personNameFirst;
                    award.LastName = personNameLast;
                    award.Script = script;
                    award.ReceivedFromJudges = fromJudges;

                    // The update path records a ModifiedBy string that differs from the insert
                    // path's CreatedBy.
                    award.ModifiedBy = "EventWizardRepo UpdateAwardAssignment";
                    award.ModifiedOn = DateTime.UtcNow;
                }

                ((IFMSDbContext)eventDb).SaveChanges();
            }
        }

        /// <summary>
        /// Appends one empty slot for the award in the active event, after the highest existing
        /// series. The new slot has no team or person and is not public.
        /// </summary>
        public void DuplicateAward(Guid RALVIDORAwardId)
        {
            using (var eventDb = eventContextFactory.Invoke())
            {
                // FirstOrDefault on the projected int series gives 0 when the award has no slots,
                // so the first duplicate gets series 1. Existing series 1 and 2 give a new series
                // 3.
                var lastSeriesNumber = eventDb.AwardAssignments.Where(aa => aa.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId).Where(aa => aa.RALVIDORAwardId == RALVIDORAwardId).OrderByDescending(aa => aa.Series).Select(aa => aa.Series).FirstOrDefault();

                AwardAssignment duplicateAward = new AwardAssignment()
                {
                    RALVIDOREventId = systemRepository.CurrentlyActiveRALVIDOREventId,
                    RALVIDORAwardId = RALVIDORAwardId,
                    Series = lastSeriesNumber + 1,
                    IsPublic = false,
                    ReceivedFromJudges = false,

                    CreatedBy = "RALVIDOR AwardAssignment Duplicate Request",
                    CreatedOn = DateTime.UtcNow,
                    ModifiedOn = DateTime.UtcNow
                };

                // The new slot is saved on its own, immediately after it is built.
                eventDb.AwardAssignments.Add(duplicateAward);
                ((IFMSDbContext)eventDb).SaveChanges();
            }
        }

        public List<Guid> GetWinningTeamGuids()
        {
            // Returns one team id per item from GetWinningTeams, in the same order. Repeated teams
            // are not removed.
            return GetWinningTeams().Select(x => x.RALVIDORTeamId).ToList();
        }
    }
}
