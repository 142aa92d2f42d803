/*
 * Keeps alliance-selection state and splits it into two ordered groups of eight for display.
 * Alliances replaces the working list and Change applies single picks to it; both then assign
 * OrderedAlliances. The OrderedAlliances setter rebuilds OrderedAlliancesTop8 for alliances 1 to 8
 * and OrderedAlliancesBottom8 for alliances 9 to 16. Because that split reads AllianceList, the
 * list must be updated before OrderedAlliances is assigned.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Linq;


namespace RALVIDOR.Audience.Module.ViewModels
{
    class AlliancePairingOctofinalViewModel : BindableBase
    {
        /// <summary>
        /// Shared working list; the OrderedAlliances setter splits this list, not the value it is
        /// given.
        /// </summary>
        List<AllianceSelectionAllianceViewModel> AllianceList;
        IOrderedEnumerable<AllianceSelectionAllianceViewModel> orderedAlliances;
        private bool isCMPEvent = false;

        private string eventDescription;
        private IOrderedEnumerable<AllianceSelectionAllianceViewModel> orderedAlliancesTop8;
        public IOrderedEnumerable<AllianceSelectionAllianceViewModel> orderedAlliancesBottom8;


        public AlliancePairingOctofinalViewModel()
        {
            AllianceList = new List<AllianceSelectionAllianceViewModel>();
        }

        public string EventDescription
        {
            get => eventDescription;
            set => SetProperty(ref eventDescription, value);
        }


        /// <summary>
        /// Write-only setter; a null value is ignored. Each AudienceAlliance has its values copied
        /// into a view model before the split runs.
        /// </summary>
        public List<AudienceAlliance> Alliances
        {
            set
            {
                if (value != null)
                {
                    List<AllianceSelectionAllianceViewModel> alliances = new List<AllianceSelectionAllianceViewModel>();

                    foreach (AudienceAlliance a in value)
                    {
                        alliances.Add(new AllianceSelectionAllianceViewModel(a));
                    }

                    // Must come before the OrderedAlliances assignment, whose setter reads
                    // AllianceList to build both groups.
                    AllianceList = alliances;
                    OrderedAlliances = alliances.OrderBy(a => a.AllianceNumber);
                }
            }
        }

        public IOrderedEnumerable<AllianceSelectionAllianceViewModel> OrderedAlliances
        {
            get
            {
                if (orderedAlliances != null)
                {
                    return orderedAlliances;
                }
                return null;
            }
            // Raises the notification for the full ordering, then rebuilds both groups. Alliances
            // numbered outside 1 to 16, or with no number, appear only in OrderedAlliances.
            set
            {
                SetProperty(ref orderedAlliances, value);
                List<int> TopAlliances = new List<int>() {1, 2, 3, 4, 5, 6, 7, 8 };
                // ToList takes a snapshot of the members at this moment, so each group is
                // refreshed only when OrderedAlliances is assigned again.
                List<AllianceSelectionAllianceViewModel> Top8List = AllianceList.Where(x => TopAlliances.Any(y => y == x.AllianceNumber)).ToList();
                List<int> BottomAlliances = new List<int>() { 9, 10, 11, 12, 13, 14, 15, 16 };
                List<AllianceSelectionAllianceViewModel> Bottom8List = AllianceList.Where(x => BottomAlliances.Any(y => y == x.AllianceNumber)).ToList();

                OrderedAlliancesTop8 = Top8List.OrderBy(a => a.AllianceNumber);
                OrderedAlliancesBottom8 = Bottom8List.OrderBy(a => a.AllianceNumber);
            }
        }

        public IOrderedEnumerable<AllianceSelectionAllianceViewModel> OrderedAlliancesTop8
        {
            get => orderedAlliancesTop8;
            set => SetProperty(ref orderedAlliancesTop8, value);
        }

        public IOrderedEnumerable<AllianceSelectionAllianceViewModel> OrderedAlliancesBottom8
        {
            get => orderedAlliancesBottom8;
            set => SetProperty(ref orderedAlliancesBottom8, value);
        }

        /// <summary>
        /// Applies one pick: it creates the alliance if its number is new, overwrites the slot for
        /// the participant type, and reassigns OrderedAlliances so both groups refresh. Unlike
        /// AllianceHybridViewModel, it builds no summary strings or team-availability lists.
        /// </summary>
        public AllianceSelectionChange Change
        {
            set
            {
                if (AllianceList.FirstOrDefault(a => a.AllianceNumber == value.AllianceNumber) == null)
                {
                    AllianceList.Add(new AllianceSelectionAllianceViewModel(new AudienceAlliance(value.AllianceNumber)));
                }

                switch (value.AllianceParticipant)
                {
                    case AllianceParticipantType.Captain:
                        AllianceList.FirstOrDefault(a => a.AllianceNumber == value.AllianceNumber).CaptainTeamNumber =
                            value.TeamNumber;
                        break;
                    case AllianceParticipantType.Round1:
                        AllianceList.FirstOrDefault(a => a.AllianceNumber == value.AllianceNumber)
                            .FirstRoundTeamNumber = value.TeamNumber;
                        break;
                    case AllianceParticipantType.Round2:
                        AllianceList.FirstOrDefault(a => a.AllianceNumber == value.AllianceNumber)
                            .SecondRoundTeamNumber = value.TeamNumber;
                        break;
                    // Round3 and Backup both fill the alternate slot.
                    case AllianceParticipantType.Round3:
                    case AllianceParticipantType.Backup:
                        AllianceList.FirstOrDefault(a => a.AllianceNumber == value.AllianceNumber).AlternateTeamNumber =
                            value.TeamNumber;
                        break;
                }

                OrderedAlliances = AllianceList.OrderBy(a => a.AllianceNumber);
            }
        }
    }
}
