/*
 * Holds the scoring state of eight cargo ship bays for one alliance and changes it through two
 * view commands whose parameter names a bay. The pre-match command cycles a starting choice for
 * bays 1–3 and 6–8; bays 4 and 5 have none. The match command advances a bay's score, choosing its
 * cycle from that bay's pre-match value at the moment of the press, so the pre-match choice shapes
 * every later press. Every value sits in a bindable property whose setter raises change
 * notification, and Reset puts all of them back to their starting values.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.S2019.Enums;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows.Input;

namespace RALVIDOR.GameSpecific.Module.Match.ViewModels
{
    /// <summary>
    /// BindableBase supplies SetProperty, which stores a new value and raises PropertyChanged only
    /// when the value differs.
    /// </summary>
    public class CargoShipScoringViewModel : BindableBase, ICargoShipScoringViewModel
    {
        /// <summary>
        /// The parameter type is nullable; a null parameter matches no case in the handlers and
        /// changes nothing.
        /// </summary>
        private DelegateCommand<CargoBayType?> preMatchBayCommand;
        private DelegateCommand<CargoBayType?> matchBayCommand;

        /// <summary>
        /// Match scores have no initializer, so they start at the enum's zero value, while Reset
        /// assigns None explicitly.
        /// </summary>
        private BayScoringType bay1;
        private BayScoringType bay2;
        private BayScoringType bay3;
        private BayScoringType bay4;
        private BayScoringType bay5;
        private BayScoringType bay6;
        private BayScoringType bay7;
        private BayScoringType bay8;
        /// <summary>
        /// Set by the second constructor or from outside; null is allowed and handled by Alliance.
        /// </summary>
        public IAllianceScoringViewModel ParentViewModel { get; set; }
        /// <summary>
        /// Falls back to None while no parent is set, as after the parameterless constructor.
        /// </summary>
        public AllianceType Alliance => ParentViewModel?.Alliance ?? Common.Base.Enums.AllianceType.None;
        /// <summary>
        /// Pre-match choices exist only for bays 1–3 and 6–8; bays 4 and 5 have no field, property
        /// or command case for them.
        /// </summary>
        private BayPreMatchType bay1PreMatch = BayPreMatchType.Unknown;
        private BayPreMatchType bay2PreMatch = BayPreMatchType.Unknown;
        private BayPreMatchType bay3PreMatch = BayPreMatchType.Unknown;

        private BayPreMatchType bay6PreMatch = BayPreMatchType.Unknown;
        private BayPreMatchType bay7PreMatch = BayPreMatchType.Unknown;
        private BayPreMatchType bay8PreMatch = BayPreMatchType.Unknown;

        /// <summary>
        /// Leaves ParentViewModel null, so Alliance reads as None until a parent is assigned.
        /// </summary>
        public CargoShipScoringViewModel() // so we can test it in XAML
        {
            preMatchBayCommand = new DelegateCommand<CargoBayType?>(OnPreMatchBayCommand);
            matchBayCommand = new DelegateCommand<CargoBayType?>(OnMatchBayCommand);
        }

        /// <summary>
        /// Within this class the parent is read only through Alliance.
        /// </summary>
        public CargoShipScoringViewModel(IAllianceScoringViewModel parentParam)
        {
            ParentViewModel = parentParam;
            preMatchBayCommand = new DelegateCommand<CargoBayType?>(OnPreMatchBayCommand);
            matchBayCommand = new DelegateCommand<CargoBayType?>(OnMatchBayCommand);
        }

        public ICommand PreMatchBayCommand => preMatchBayCommand;
        /// <summary>
        /// Runs on each press of a pre-match button; the parameter picks which bay's choice to
        /// advance.
        /// </summary>
        private void OnPreMatchBayCommand(CargoBayType? param)
        {   //cargobay left and right are default to none
            // Bay4, Bay5, null and any other value have no case, so the press is ignored.
            switch (param)
            {
                case CargoBayType.Bay1:
                    // Three presses on a fresh bay give Panel, then Cargo, then Panel again.
                    Bay1PreMatch = NextPreMatchSelection(Bay1PreMatch);
                    break;
                case CargoBayType.Bay2:
                    Bay2PreMatch = NextPreMatchSelection(Bay2PreMatch);
                    break;
                case CargoBayType.Bay3:
                    Bay3PreMatch = NextPreMatchSelection(Bay3PreMatch);
                    break;

                case CargoBayType.Bay6:
                    Bay6PreMatch = NextPreMatchSelection(Bay6PreMatch);
                    break;
                case CargoBayType.Bay7:
                    Bay7PreMatch = NextPreMatchSelection(Bay7PreMatch);
                    break;
                case CargoBayType.Bay8:
                    Bay8PreMatch = NextPreMatchSelection(Bay8PreMatch);
                    break;
            }
        }
        /// <summary>
        /// Cycle is Unknown -&gt; Panel -&gt; Cargo -&gt; Panel. Once set, a bay alternates
        /// between the two pieces and only Reset brings it back to Unknown.
        /// </summary>
        private static BayPreMatchType NextPreMatchSelection(BayPreMatchType param)
        {
            // Starting from Unknown means any input outside the three listed cases also yields
            // Unknown.
            BayPreMatchType retVal = BayPreMatchType.Unknown;
            switch (param)
            {
                case BayPreMatchType.Unknown: retVal = BayPreMatchType.Panel; break;
                case BayPreMatchType.Panel: retVal = BayPreMatchType.Cargo; break;
                case BayPreMatchType.Cargo: retVal = BayPreMatchType.Panel; break;
            }
            return retVal;
        }

        public BayPreMatchType Bay1PreMatch { get { return bay1PreMatch; } set { SetProperty(ref bay1PreMatch, value); } }
        public BayPreMatchType Bay2PreMatch { get { return bay2PreMatch; } set { SetProperty(ref bay2PreMatch, value); } }
        public BayPreMatchType Bay3PreMatch { get { return bay3PreMatch; } set { SetProperty(ref bay3PreMatch, value); } }

        public BayPreMatchType Bay6PreMatch { get { return bay6PreMatch; } set { SetProperty(ref bay6PreMatch, value); } }
        public BayPreMatchType Bay7PreMatch { get { return bay7PreMatch; } set { SetProperty(ref bay7PreMatch, value); } }
        public BayPreMatchType Bay8PreMatch { get { return bay8PreMatch; } set { SetProperty(ref bay8PreMatch, value); } }

        /// <summary>
        /// Bound by the view; each execution advances one bay's match score.
        /// </summary>
        public ICommand MatchBayCommand => matchBayCommand;
        /// <summary>
        /// Only a Panel pre-match switches a bay to the pre-select cycle. Unknown and Cargo both
        /// use the plain cycle.
        /// </summary>
        private void OnMatchBayCommand(CargoBayType? param)
        {   //cargobays are default to none
            // Only the bay named by the parameter changes; null or unlisted values change nothing.
            switch (param)
            {
                case CargoBayType.Bay1:
                    // The pre-match value is read on each press, so changing it mid-match switches
                    // the cycle from the next press without touching the current score.
                    if (Bay1PreMatch == BayPreMatchType.Panel)
                    {
                        // Example: Bay1 at None with a Panel pre-match; presses give Panel,
                        // PanelAndCargo, Panel, and so on.
                        Bay1 = NextMatchSelectionPreSelectPanel(Bay1);
                    }
                    else
                    {
                        // Example with a Cargo or Unknown pre-match: None, Panel, PanelAndCargo,
                        // None, so three presses bring the bay back.
                        Bay1 = NextMatchSelection(Bay1);
                    }
                    break;
                case CargoBayType.Bay2:
                    if (Bay2PreMatch == BayPreMatchType.Panel)
                    {
                        Bay2 = NextMatchSelectionPreSelectPanel(Bay2);
                    }
                    else
                    {
                        Bay2 = NextMatchSelection(Bay2);
                    }
                    break;
                case CargoBayType.Bay3:
                    if (Bay3PreMatch == BayPreMatchType.Panel)
                    {
                        Bay3 = NextMatchSelectionPreSelectPanel(Bay3);
                    }
                    else
                    {
                        Bay3 = NextMatchSelection(Bay3);
                    }
                    break;
                case CargoBayType.Bay4:
                    // Bays 4 and 5 have no pre-match choice and always use the plain cycle.
                    Bay4 = NextMatchSelection(Bay4);
                    break;
                case CargoBayType.Bay5:
                    Bay5 = NextMatchSelection(Bay5);
                    break;
                case CargoBayType.Bay6:
                    if (Bay6PreMatch == BayPreMatchType.Panel)
                    {
                        Bay6 = NextMatchSelectionPreSelectPanel(Bay6);
                    }
                    else
                    {
                        Bay6 = NextMatchSelection(Bay6);
                    }
                    break;
                case CargoBayType.Bay7:
                    if (Bay7PreMatch == BayPreMatchType.Panel)
                    {
                        Bay7 = NextMatchSelectionPreSelectPanel(Bay7);
                    }
                    else
                    {
                        Bay7 = NextMatchSelection(Bay7);
                    }
                    break;
                case CargoBayType.Bay8:
                    if (Bay8PreMatch == BayPreMatchType.Panel)
                    {
                        Bay8 = NextMatchSelectionPreSelectPanel(Bay8);
                    }
                    else
                    {
                        Bay8 = NextMatchSelection(Bay8);
                    }
                    break;
            }
        }
        /// <summary>
        /// Pre-select cycle: Panel &lt;-&gt; PanelAndCargo. It never yields None. A bay
        /// that is None or Cargo moves to Panel on the first press.
        /// </summary>
        private static BayScoringType NextMatchSelectionPreSelectPanel(BayScoringType param)
        {
            // Starting at Panel covers every input other than the two listed cases.
            BayScoringType retVal = BayScoringType.Panel;
            switch (param)
            {
                case BayScoringType.Panel: retVal = BayScoringType.PanelAndCargo; break;
                case BayScoringType.PanelAndCargo: retVal = BayScoringType.Panel; break;
            }
            return retVal;
        }

        /// <summary>
        /// Cycle is None -&gt; Panel -&gt; PanelAndCargo -&gt; None. Cargo
        /// is never produced here and is cleared on the next press.
        /// </summary>
        private static BayScoringType NextMatchSelection(BayScoringType param)
        {
            // Starting at None covers any value outside the four listed cases.
            BayScoringType retVal = BayScoringType.None;
            switch (param)
            {
                case BayScoringType.None: retVal = BayScoringType.Panel; break;
                case BayScoringType.Panel: retVal = BayScoringType.PanelAndCargo; break;
                case BayScoringType.PanelAndCargo: retVal = BayScoringType.None; break;
                case BayScoringType.Cargo: retVal = BayScoringType.None; break;
            }
            return retVal;
        }
        /// <summary>
        /// The match handler writes through these setters, so each press that changes a bay
        /// notifies the view.
        /// </summary>
        public BayScoringType Bay1 { get { return bay1; } set { SetProperty(ref bay1, value); } }
        public BayScoringType Bay2 { get { return bay2; } set { SetProperty(ref bay2, value); } }
        public BayScoringType Bay3 { get { return bay3; } set { SetProperty(ref bay3, value); } }
        public BayScoringType Bay4 { get { return bay4; } set { SetProperty(ref bay4, value); } }
        public BayScoringType Bay5 { get { return bay5; } set { SetProperty(ref bay5, value); } }
        public BayScoringType Bay6 { get { return bay6; } set { SetProperty(ref bay6, value); } }
        public BayScoringType Bay7 { get { return bay7; } set { SetProperty(ref bay7, value); } }
        public BayScoringType Bay8 { get { return bay8; } set { SetProperty(ref bay8, value); } }

        /// <summary>
        /// Restores the constructor defaults: every pre-match setting goes to Unknown and every bay
        /// goes to None. The pre-match values do not change existing scores; they only affect
        /// later presses.
        /// </summary>
        public void Reset()
        {
            // Resetting pre-match to Unknown makes every bay use the plain cycle on its next
            // press, since only Panel selects the pre-select cycle.
            Bay1PreMatch = BayPreMatchType.Unknown;
            Bay2PreMatch = BayPreMatchType.Unknown;
            Bay3PreMatch = BayPreMatchType.Unknown;
            Bay6PreMatch = BayPreMatchType.Unknown;
            Bay7PreMatch = BayPreMatchType.Unknown;
            Bay8PreMatch = BayPreMatchType.Unknown;

            // Bays are cleared after the pre-match values, but since neither set of setters
            // changes the other, the order does not matter.
            Bay1 = BayScoringType.None;
            Bay2 = BayScoringType.None;
            Bay3 = BayScoringType.None;
            Bay4 = BayScoringType.None;
            Bay5 = BayScoringType.None;
            Bay6 = BayScoringType.None;
            Bay7 = BayScoringType.None;
            Bay8 = BayScoringType.None;
        }
    }
}
