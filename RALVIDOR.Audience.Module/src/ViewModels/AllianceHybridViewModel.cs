/*
 * Maintains the alliance-selection state shown to an audience and derives display values from it.
 * A full alliance list arrives through the Alliances setter, and single picks arrive one at a time
 * through the Change setter. Both setters rebuild OrderedAlliances and the Alliance1String to
 * Alliance8String summaries from the shared AllianceList. Change also removes every picked team
 * from Teams and publishes the remaining teams by rank as three capped lists. Derived values are
 * recomputed only inside those two setters, so inputs such as IsCMPEvent and Teams must be set
 * before the alliances or changes that should reflect them.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;


namespace RALVIDOR.Audience.Module.ViewModels
{
    public class AllianceHybridViewModel : BindableBase
    {
        /// <summary>
        /// Caps AvailableTeams at 70 entries; the Top24 and Top9 lists use their own literal limits
        /// instead of this field.
        /// </summary>
        private int MAXIMUM_NUMBER_OF_TEAMS_LISTED = 70;

        /// <summary>
        /// Working set of alliances, looked up by AllianceNumber; the Alliances setter replaces it
        /// whole and the Change setter grows or edits it in place. It is a plain field, so editing
        /// it notifies no binding, which is why each writer reassigns OrderedAlliances and the
        /// string properties afterward.
        /// </summary>
        public List<AllianceSelectionAllianceViewModel> AllianceList;
        private bool isCMPEvent = false;
        private string eventDescription;
        private string _alliance1String = "";
        private string _alliance2String = "";
        private string _alliance3String = "";
        private string _alliance4String = "";
        private string _alliance5String = "";
        private string _alliance6String = "";
        private string _alliance7String = "";
        private string _alliance8String = "";
        private string gameLogo;
        private string _selvibexLogoReverse;
        private string rankString;
        private string teamNoString;
        private string availableTeamsString;
        private List<AllianceSelectionRankingEventWizard> teams;
        private IOrderedEnumerable<AllianceSelectionRankingEventWizard> availableTeams;
        private IOrderedEnumerable<AllianceSelectionRankingEventWizard> availableTeamsTop24;
        private IOrderedEnumerable<AllianceSelectionRankingEventWizard> availableTeamsTop9;
        /// <summary>
        /// GameLogo and SELVIBEXLogoReverse prepend these pack URI folders to whatever file name is
        /// assigned, so their getters return full resource URIs.
        /// </summary>
        private string gameLogoPath = @"pack://application:,,,/RALVIDOR.GameSpecific.S2022;component/Images/Logos/";
        private string SELVIBEXLogoPath = @"pack://application:,,,/RALVIDOR.Infrastructure;component/Images/";
        /// <summary>
        /// Default column labels; the setters let a caller replace them with change notification.
        /// </summary>
        private string allianceString = "Alliance";
        private string captainString = "Captain";
        private string round1String = "Round 1";
        private string round2String = "Round 2";
        private string round3String = "Round 3";


        IOrderedEnumerable<AllianceSelectionAllianceViewModel> orderedAlliances;
        private bool _showChromaLogo;
        private bool _showChroma;
        

        public AllianceHybridViewModel()
        {
            AllianceList = new List<AllianceSelectionAllianceViewModel>();
        }

        internal void PrepareToActivate()
        {
           
        }

        public string EventDescription
        {
            get => eventDescription;
            set => SetProperty(ref eventDescription, value);
        }

        public string Alliance1String
        {
            get => _alliance1String;
            set => SetProperty(ref _alliance1String, value);
        }

        public string Alliance2String
        {
            get => _alliance2String;
            set => SetProperty(ref _alliance2String, value);
        }

        public string Alliance3String
        {
            get => _alliance3String;
            set => SetProperty(ref _alliance3String, value);
        }

        public string Alliance4String
        {
            get => _alliance4String;
            set => SetProperty(ref _alliance4String, value);
        }

        public string Alliance5String
        {
            get => _alliance5String;
            set => SetProperty(ref _alliance5String, value);
        }

        public string Alliance6String
        {
            get => _alliance6String;
            set => SetProperty(ref _alliance6String, value);
        }

        public string Alliance7String
        {
            get => _alliance7String;
            set => SetProperty(ref _alliance7String, value);
        }

        public string Alliance8String
        {
            get => _alliance8String;
            set => SetProperty(ref _alliance8String, value);
        }


        /// <summary>
        /// Renders one team number behind a separator, treating null and 0 alike as an empty slot.
        /// For example makeStr("-", 1678) gives "-1678", while makeStr("-", 0) and makeStr("-",
        /// null) both give "". Only the captain slot is built with an empty separator, so a missing
        /// captain followed by a first pick of 1678 yields "-1678".
        /// </summary>
        public virtual string makeStr(string separator, int? number)
        {
            if (number != null)
            {
                if (number == 0)
                {
                    return "";
                }
                return separator + number.ToString();
            }
            return "";
        }

        /// <summary>
        /// Finds the alliance by number in AllianceList and joins captain, first pick and second
        /// pick with hyphens, appending the alternate only when IsCMPEvent is true at call time. An
        /// alliance number not in the list gives "". Example: captain 254, first pick 1678, second
        /// pick 0 and IsCMPEvent false gives "254-1678".
        /// </summary>
        public virtual string BuildAllianceString(int AllianceNumberParam)
        {
            string s = "";
            AllianceSelectionAllianceViewModel a = AllianceList.FirstOrDefault(x => x.AllianceNumber == AllianceNumberParam);
            if (a == null)
                s = "";
            else
            {
                s = makeStr("", a.CaptainTeamNumber) + makeStr("-", a.FirstRoundTeamNumber) + makeStr("-", a.SecondRoundTeamNumber);
                if (IsCMPEvent)
                {
                    s = s + makeStr("-", a.AlternateTeamNumber);
                }
            }
            return s;
        }

        /// <summary>
        /// Write-only setter that replaces the whole alliance state; a null value is ignored and
        /// leaves the previous state in place. Each AudienceAlliance has its values copied into a
        /// new view model, so later picks applied through Change edit those copies rather than the
        /// objects passed in.
        /// </summary>
        public virtual List<AudienceAlliance> Alliances
        {
            set
            {
                if (value != null)
                {
                    var alliances = new List<AllianceSelectionAllianceViewModel>();

                    foreach (AudienceAlliance a in value)
                    {
                        alliances.Add(new AllianceSelectionAllianceViewModel(a));
                    }

                    // AllianceList must be replaced before the strings are built, because
                    // BuildAllianceString searches AllianceList and not the local list.
                    AllianceList = alliances;
                    OrderedAlliances = alliances.OrderBy(a => a.AllianceNumber);

                    // Only alliances 1 to 8 get a summary string; higher numbers appear only in
                    // OrderedAlliances. This setter does not recompute the available-team lists,
                    // which only the Change setter does.
                    Alliance1String = BuildAllianceString(1);
                    Alliance2String = BuildAllianceString(2);
                    Alliance3String = BuildAllianceString(3);
                    Alliance4String = BuildAllianceString(4);
                    Alliance5String = BuildAllianceString(5);
                    Alliance6String = BuildAllianceString(6);
                    Alliance7String = BuildAllianceString(7);
                    Alliance8String = BuildAllianceString(8);

                }
            }
        }


        /// <summary>
        /// Read by BuildAllianceString when it runs; changing this flag does not rebuild the
        /// existing Alliance strings, which update on the next Alliances or Change assignment.
        /// </summary>
        public bool IsCMPEvent
        {
            get => isCMPEvent;
            set => SetProperty(ref isCMPEvent, value);
        }

        /// <summary>
        /// Stores gameLogoPath followed by the assigned value, so setting "logo.png" makes the
        /// getter return the folder URI ending in logo.png.
        /// </summary>
        public string GameLogo
        {
            get => gameLogo;
            set => SetProperty(ref gameLogo, $@"{gameLogoPath}" + value);
        }

        /// <summary>
        /// Same prefixing as GameLogo, using SELVIBEXLogoPath.
        /// </summary>
        public string SELVIBEXLogoReverse
        {
            get => _selvibexLogoReverse;
            set => SetProperty(ref _selvibexLogoReverse, $@"{SELVIBEXLogoPath}" + value);
        }
        public string AllianceString
        {
            get => allianceString;
            set => SetProperty(ref allianceString, value);
        }

        public string CaptainString
        {
            get => captainString;
            set => SetProperty(ref captainString, value);
        }

        public string Round1String
        {
            get => round1String;
            set => SetProperty(ref round1String, value);
        }

        public string Round2String
        {
            get => round2String;
            set => SetProperty(ref round2String, value);
        }

        public string Round3String
        {
            get => round3String;
            set => SetProperty(ref round3String, value);
        }

        public string RankString
        {
            get => rankString;
            set => SetProperty(ref rankString, value);
        }
        public string TeamNoString
        {
            get => teamNoString;
            set => SetProperty(ref teamNoString,value);
        }
        public string AvailableTeamsString
        {
            get => availableTeamsString;
            set => SetProperty(ref availableTeamsString, value);
        }

        /// <summary>
        /// Ranked team pool that Change filters to build the available lists; assigning it alone
        /// does not refresh those lists.
        /// </summary>
        public List<AllianceSelectionRankingEventWizard> Teams
        {
            get => teams;
            set => SetProperty(ref teams, value);
        }

        /// <summary>
        /// Null until the first Change assignment that meets the team and alliance conditions.
        /// Afterwards it holds a deferred query that is evaluated each time the view enumerates it.
        /// </summary>
        public IOrderedEnumerable<AllianceSelectionRankingEventWizard> AvailableTeams
        {
            get
            {
                if (availableTeams != null)
                {
                    return availableTeams;
                }
                return null;
            }
            set => SetProperty(ref availableTeams, value);
        }

        public IOrderedEnumerable<AllianceSelectionRankingEventWizard> AvailableTeamsTop24
        {
            get
            {
                if (availableTeamsTop24 != null)
                {
                    return availableTeamsTop24;
                }
                return null;
            }
            set => SetProperty(ref availableTeamsTop24, value);
        }

        public IOrderedEnumerable<AllianceSelectionRankingEventWizard> AvailableTeamsTop9
        {
            get
            {
                if (availableTeamsTop9 != null)
                {
                    return availableTeamsTop9;
                }
                return null;
            }
            set => SetProperty(ref availableTeamsTop9, value);
        }

        /// <summary>
        /// Alliances sorted by AllianceNumber. Each writer assigns a new query object, which gives
        /// SetProperty a changed reference and so notifies bindings even when the underlying list
        /// is the same.
        /// </summary>
        public IOrderedEnumerable<AllianceSelectionAllianceViewModel> OrderedAlliances {
            get
            {
                if (orderedAlliances != null)
                {
                    return orderedAlliances;
                }
                return null;
            }
            set => SetProperty(ref orderedAlliances, value);
        }

        /// <summary>
        /// Write-only setter that applies one pick to AllianceList, creating the alliance if its
        /// number is new, then rebuilds the ordering, the strings and the available-team lists. A
        /// null value skips the pick but still recomputes availability from the current state.
        /// </summary>
        public AllianceSelectionChange Change
        {
            set
            {
                if (value != null)
                {
                    // Creating a missing alliance first ensures that the FirstOrDefault lookups in
                    // the switch below find an entry.
                    if (AllianceList.FirstOrDefault(a => a.AllianceNumber == value.AllianceNumber) == null)
                    {
                        AllianceList.Add(new AllianceSelectionAllianceViewModel(new AudienceAlliance(value.AllianceNumber)));
                    }

                    // Each participant type overwrites one slot, so a repeated pick for the same
                    // slot replaces the earlier team. Any other participant type changes no slot
                    // but still triggers the rebuild below.
                    switch (value.AllianceParticipant)
                    {
                        case AllianceParticipantType.Captain:
                            AllianceList.FirstOrDefault(
                                a => a.AllianceNumber == value.AllianceNumber).CaptainTeamNumber =
                                value.TeamNumber;
                            break;
                        case AllianceParticipantType.Round1:
                            AllianceList.FirstOrDefault(
                                a => a.AllianceNumber == value.AllianceNumber).FirstRoundTeamNumber =
                                value.TeamNumber;
                            break;
                        case AllianceParticipantType.Round2:
                            AllianceList.FirstOrDefault(
                                a => a.AllianceNumber == value.AllianceNumber).SecondRoundTeamNumber =
                                value.TeamNumber;
                            break;
                        // Round3 and Backup both fill the alternate slot.
                        case AllianceParticipantType.Round3:
                        case AllianceParticipantType.Backup:
                            AllianceList.FirstOrDefault(
                                a => a.AllianceNumber == value.AllianceNumber).AlternateTeamNumber =
                                value.TeamNumber;
                            break;
                    }

                    OrderedAlliances = AllianceList.OrderBy(a => a.AllianceNumber);


                    Alliance1String = BuildAllianceString(1);
                    Alliance2String = BuildAllianceString(2);
                    Alliance3String = BuildAllianceString(3);
                    Alliance4String = BuildAllianceString(4);
                    Alliance5String = BuildAllianceString(5);
                    Alliance6String = BuildAllianceString(6);
                    Alliance7String = BuildAllianceString(7);
                    Alliance8String = BuildAllianceString(8);
                }

                // Availability is recomputed only with a non-empty team pool and at least one
                // alliance; otherwise the three lists keep their previous values.
                if (Teams != null && OrderedAlliances != null && OrderedAlliances.Count() >= 1 && Teams.Count >= 1)
                {
                    // Collects every team number held in any slot, including the alternate even
                    // when IsCMPEvent is false, so those teams are excluded from availability.
                    var selectedTeams = new List<int>();
                    foreach (AllianceSelectionAllianceViewModel a in OrderedAlliances)
                    {
                        if (a.CaptainTeamNumber.HasValue)
                        {
                            selectedTeams.Add(a.CaptainTeamNumber.Value);
                        }
                        if (a.FirstRoundTeamNumber.HasValue)
                        {
                            selectedTeams.Add(a.FirstRoundTeamNumber.Value);
                        }
                        if (a.SecondRoundTeamNumber.HasValue)
                        {
                            selectedTeams.Add(a.SecondRoundTeamNumber.Value);
                        }
                        if (a.AlternateTeamNumber.HasValue)
                        {
                            selectedTeams.Add(a.AlternateTeamNumber.Value);
                        }
                    }

                    // Keeps the teams whose TeamNumber is not among the picked numbers; the query
                    // is lazy and reads Teams when it is enumerated.
                    IEnumerable<AllianceSelectionRankingEventWizard> availableList = Teams.Where(t => !selectedTeams.Any(t2 => t2 == t.TeamNumber));

                    // Each list sorts by Rank and keeps the first N, then sorts again because Take
                    // returns a plain sequence and the properties require IOrderedEnumerable.
                    // Example: with ranks 1 to 30 and the rank 1 and rank 3 teams picked,
                    // AvailableTeamsTop9 holds rank 2 and ranks 4 through 10.
                    AvailableTeams = availableList.OrderBy(t => t.Rank).Take(MAXIMUM_NUMBER_OF_TEAMS_LISTED).OrderBy(t => t.Rank);
                    AvailableTeamsTop24 = availableList.OrderBy(t => t.Rank).Take(24).OrderBy(t => t.Rank);
                    AvailableTeamsTop9 = availableList.OrderBy(t => t.Rank).Take(9).OrderBy(t => t.Rank);
                }
            }
        }

        public bool ShowChromaLogo
        {
            get => _showChromaLogo;
            set => SetProperty(ref _showChromaLogo, value);
        }

        public bool ShowChroma
        {
            get => _showChroma;
            set => SetProperty(ref _showChroma, value);
        }
    }
}
