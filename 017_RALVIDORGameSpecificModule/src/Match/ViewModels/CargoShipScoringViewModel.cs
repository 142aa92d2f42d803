using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.S2019.Enums;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows.Input;

namespace RALVIDOR.GameSpecific.Module.Match.ViewModels
{
    /// <summary>
    /// Holds the eight cargo bay scores plus pre-match settings for the six side bays. The
    /// pre-match setting changes how that bay's score cycles.
    /// </summary>
    public class CargoShipScoringViewModel : BindableBase, ICargoShipScoringViewModel
    {
        private DelegateCommand<CargoBayType?> preMatchBayCommand;
        private DelegateCommand<CargoBayType?> matchBayCommand;

        private BayScoringType bay1;
        private BayScoringType bay2;
        private BayScoringType bay3;
        private BayScoringType bay4;
        private BayScoringType bay5;
        private BayScoringType bay6;
        private BayScoringType bay7;
        private BayScoringType bay8;
        public IAllianceScoringViewModel ParentViewModel { get; set; }
        /// <summary>
        /// Falls back to Unknown when no parent is attached, as with the designer constructor.
        /// </summary>
        public AllianceType Alliance => ParentViewModel?.Alliance ?? Common.Base.Enums.AllianceType.Unknown;
        private BayPreMatchType bay1PreMatch = BayPreMatchType.None;
        private BayPreMatchType bay2PreMatch = BayPreMatchType.None;
        private BayPreMatchType bay3PreMatch = BayPreMatchType.None;

        /// <summary>
        /// There are no pre-match fields for bays 4 and 5, so the front bays always use the plain
        /// scoring cycle.
        /// </summary>
        private BayPreMatchType bay6PreMatch = BayPreMatchType.None;
        private BayPreMatchType bay7PreMatch = BayPreMatchType.None;
        private BayPreMatchType bay8PreMatch = BayPreMatchType.None;

        public CargoShipScoringViewModel() // so we can test it in XAML
        {
            preMatchBayCommand = new DelegateCommand<CargoBayType?>(OnPreMatchBayCommand);
            matchBayCommand = new DelegateCommand<CargoBayType?>(OnMatchBayCommand);
        }

        public CargoShipScoringViewModel(IAllianceScoringViewModel parentParam)
        {
            ParentViewModel = parentParam;
            preMatchBayCommand = new DelegateCommand<CargoBayType?>(OnPreMatchBayCommand);
            matchBayCommand = new DelegateCommand<CargoBayType?>(OnMatchBayCommand);
        }

        public ICommand PreMatchBayCommand => preMatchBayCommand;
        /// <summary>
        /// Left bays 1-3 map to Bay1-Bay3 and right bays 1-3 map to Bay6-Bay8. Front bays, null, or
        /// any other value match no case and are ignored.
        /// </summary>
        private void OnPreMatchBayCommand(CargoBayType? param)
        {   //cargobay left and right are default to none
            switch (param)
            {
                case CargoBayType.BayLeft1:
                    Bay1PreMatch = NextPreMatchSelection(Bay1PreMatch);
                    break;
                case CargoBayType.BayLeft2:
                    Bay2PreMatch = NextPreMatchSelection(Bay2PreMatch);
                    break;
                case CargoBayType.BayLeft3:
                    Bay3PreMatch = NextPreMatchSelection(Bay3PreMatch);
                    break;

                case CargoBayType.BayRight1:
                    Bay6PreMatch = NextPreMatchSelection(Bay6PreMatch);
                    break;
                case CargoBayType.BayRight2:
                    Bay7PreMatch = NextPreMatchSelection(Bay7PreMatch);
                    break;
                case CargoBayType.BayRight3:
                    Bay8PreMatch = NextPreMatchSelection(Bay8PreMatch);
                    break;
            }
        }
        /// <summary>
        /// Cycle is None -&gt; LevelOne -&gt; LevelTwo -&gt; LevelOne. Once set, a bay alternates
        /// between the two levels and only Reset brings it back to None.
        /// </summary>
        private static BayPreMatchType NextPreMatchSelection(BayPreMatchType param)
        {
            BayPreMatchType retVal = BayPreMatchType.None;
            switch (param)
            {
                case BayPreMatchType.None: retVal = BayPreMatchType.LevelOne; break;
                case BayPreMatchType.LevelOne: retVal = BayPreMatchType.LevelTwo; break;
                case BayPreMatchType.LevelTwo: retVal = BayPreMatchType.LevelOne; break;
            }
            return retVal;
        }

        public BayPreMatchType Bay1PreMatch { get { return bay1PreMatch; } set { SetProperty(ref bay1PreMatch, value); } }
        public BayPreMatchType Bay2PreMatch { get { return bay2PreMatch; } set { SetProperty(ref bay2PreMatch, value); } }
        public BayPreMatchType Bay3PreMatch { get { return bay3PreMatch; } set { SetProperty(ref bay3PreMatch, value); } }

        public BayPreMatchType Bay6PreMatch { get { return bay6PreMatch; } set { SetProperty(ref bay6PreMatch, value); } }
        public BayPreMatchType Bay7PreMatch { get { return bay7PreMatch; } set { SetProperty(ref bay7PreMatch, value); } }
        public BayPreMatchType Bay8PreMatch { get { return bay8PreMatch; } set { SetProperty(ref bay8PreMatch, value); } }

        public ICommand MatchBayCommand => matchBayCommand;
        /// <summary>
        /// Only a LevelOne pre-match switches a bay to the pre-select cycle. None and LevelTwo both
        /// use the plain cycle.
        /// </summary>
        private void OnMatchBayCommand(CargoBayType? param)
        {   //cargobays are default to none
            switch (param)
            {
                case CargoBayType.BayLeft1:
                    if (Bay1PreMatch == BayPreMatchType.LevelOne)
                    {
                        Bay1 = NextMatchSelectionPreSelectPanel(Bay1);
                    }
                    else
                    {
                        Bay1 = NextMatchSelection(Bay1);
                    }
                    break;
                case CargoBayType.BayLeft2:
                    if (Bay2PreMatch == BayPreMatchType.LevelOne)
                    {
                        Bay2 = NextMatchSelectionPreSelectPanel(Bay2);
                    }
                    else
                    {
                        Bay2 = NextMatchSelection(Bay2);
                    }
                    break;
                case CargoBayType.BayLeft3:
                    if (Bay3PreMatch == BayPreMatchType.LevelOne)
                    {
                        Bay3 = NextMatchSelectionPreSelectPanel(Bay3);
                    }
                    else
                    {
                        Bay3 = NextMatchSelection(Bay3);
                    }
                    break;
                // Front bays have no pre-match setting and always use the plain cycle.
                case CargoBayType.BayFront1:
                    Bay4 = NextMatchSelection(Bay4);
                    break;
                case CargoBayType.BayFront2:
                    Bay5 = NextMatchSelection(Bay5);
                    break;
                case CargoBayType.BayRight1:
                    if (Bay6PreMatch == BayPreMatchType.LevelOne)
                    {
                        Bay6 = NextMatchSelectionPreSelectPanel(Bay6);
                    }
                    else
                    {
                        Bay6 = NextMatchSelection(Bay6);
                    }
                    break;
                case CargoBayType.BayRight2:
                    if (Bay7PreMatch == BayPreMatchType.LevelOne)
                    {
                        Bay7 = NextMatchSelectionPreSelectPanel(Bay7);
                    }
                    else
                    {
                        Bay7 = NextMatchSelection(Bay7);
                    }
                    break;
                case CargoBayType.BayRight3:
                    if (Bay8PreMatch == BayPreMatchType.LevelOne)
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
        /// Pre-select cycle: ScoredLevel1 &lt;-&gt; ScoredLevel2. It never yields NotScored. A bay
        /// that is NotScored or ScoredLevel3 moves to ScoredLevel1 on the first press.
        /// </summary>
        private static BayScoringType NextMatchSelectionPreSelectPanel(BayScoringType param)
        {
            BayScoringType retVal = BayScoringType.ScoredLevel1;
            switch (param)
            {
                case BayScoringType.ScoredLevel1: retVal = BayScoringType.ScoredLevel2; break;
                case BayScoringType.ScoredLevel2: retVal = BayScoringType.ScoredLevel1; break;
            }
            return retVal;
        }

        /// <summary>
        /// Cycle is NotScored -&gt; ScoredLevel1 -&gt; ScoredLevel2 -&gt; NotScored. ScoredLevel3
        /// is never produced here and is cleared on the next press.
        /// </summary>
        private static BayScoringType NextMatchSelection(BayScoringType param)
        {
            BayScoringType retVal = BayScoringType.NotScored;
            switch (param)
            {
                case BayScoringType.NotScored: retVal = BayScoringType.ScoredLevel1; break;
                case BayScoringType.ScoredLevel1: retVal = BayScoringType.ScoredLevel2; break;
                case BayScoringType.ScoredLevel2: retVal = BayScoringType.NotScored; break;
                case BayScoringType.ScoredLevel3: retVal = BayScoringType.NotScored; break;
            }
            return retVal;
        }
        public BayScoringType Bay1 { get { return bay1; } set { SetProperty(ref bay1, value); } }
        public BayScoringType Bay2 { get { return bay2; } set { SetProperty(ref bay2, value); } }
        public BayScoringType Bay3 { get { return bay3; } set { SetProperty(ref bay3, value); } }
        public BayScoringType Bay4 { get { return bay4; } set { SetProperty(ref bay4, value); } }
        public BayScoringType Bay5 { get { return bay5; } set { SetProperty(ref bay5, value); } }
        public BayScoringType Bay6 { get { return bay6; } set { SetProperty(ref bay6, value); } }
        public BayScoringType Bay7 { get { return bay7; } set { SetProperty(ref bay7, value); } }
        public BayScoringType Bay8 { get { return bay8; } set { SetProperty(ref bay8, value); } }

        /// <summary>
        /// Restores the constructor defaults: every pre-match setting goes to None and every bay
        /// goes to NotScored. The pre-match values do not change existing scores; they only affect
        /// later presses.
        /// </summary>
        public void Reset()
        {
            Bay1PreMatch = BayPreMatchType.None;
            Bay2PreMatch = BayPreMatchType.None;
            Bay3PreMatch = BayPreMatchType.None;
            Bay6PreMatch = BayPreMatchType.None;
            Bay7PreMatch = BayPreMatchType.None;
            Bay8PreMatch = BayPreMatchType.None;

            Bay1 = BayScoringType.NotScored;
            Bay2 = BayScoringType.NotScored;
            Bay3 = BayScoringType.NotScored;
            Bay4 = BayScoringType.NotScored;
            Bay5 = BayScoringType.NotScored;
            Bay6 = BayScoringType.NotScored;
            Bay7 = BayScoringType.NotScored;
            Bay8 = BayScoringType.NotScored;
        }
    }
}
