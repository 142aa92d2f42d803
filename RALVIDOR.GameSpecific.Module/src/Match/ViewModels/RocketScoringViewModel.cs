/*
 * Holds the scoring state of the six bays of one rocket for one alliance, changed through a single
 * view command whose parameter names the bay. Each press moves that bay one step through a
 * three-state cycle. A Complete flag is kept alongside the bays, and Reset clears both. The
 * parameterless constructor fixes the rocket to the scoring side and leaves no parent.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.S2019.Enums;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows.Input;

namespace RALVIDOR.GameSpecific.Module.Match.ViewModels
{
    public class RocketScoringViewModel : BindableBase, IRocketScoringViewModel
    {
        /// <summary>
        /// One command serves all six bays; its nullable parameter names the bay, and null changes
        /// nothing.
        /// </summary>
        private DelegateCommand<RocketBayType?> rocketBayCommand;
        /// <summary>
        /// Bay scores have no initializer, so they start at the enum's zero value, while Reset
        /// assigns None explicitly.
        /// </summary>
        private BayScoringType topLeft;
        private BayScoringType topRight;
        private BayScoringType midLeft;
        private BayScoringType midRight;
        private BayScoringType lowLeft;
        private BayScoringType lowRight;
        /// <summary>
        /// Complete is not derived from the bays anywhere here; it changes only through its setter
        /// or Reset.
        /// </summary>
        private bool complete;        
        public IAllianceScoringViewModel ParentViewModel { get; set; }
        /// <summary>
        /// Falls back to None while no parent is set, as after the parameterless constructor.
        /// </summary>
        public AllianceType Alliance => ParentViewModel?.Alliance ?? Common.Base.Enums.AllianceType.None;
        /// <summary>
        /// Get-only and set once by a constructor; it is the same enum the style converter maps to
        /// NearStyle or FarStyle.
        /// </summary>
        public RocketType Rocket { get; }

        public RocketScoringViewModel() //so we can test in xaml designer 
        {
            Rocket = RocketType.RocketScoringSide;
            rocketBayCommand = new DelegateCommand<RocketBayType?>(OnRocketBayCommand);
        }

        /// <summary>
        /// The rocket identity cannot change after construction, so a separate instance is needed
        /// per rocket.
        /// </summary>
        public RocketScoringViewModel(IAllianceScoringViewModel parentParam, RocketType rocketParam)
        {
            ParentViewModel = parentParam;
            Rocket = rocketParam;
            rocketBayCommand = new DelegateCommand<RocketBayType?>(OnRocketBayCommand);
        }

        public ICommand RocketBayCommand => rocketBayCommand;
        private void OnRocketBayCommand(RocketBayType? param)
        {   //Rocket Bays are defaulted to *not scored
            switch (param)
            {
                case RocketBayType.TopLeft:
                    // Every bay uses the same cycle; unlike cargo ship bays there is no pre-match
                    // choice to switch it.
                    TopLeft = NextScoringSelection(TopLeft);
                    break;
                case RocketBayType.TopRight:
                    TopRight = NextScoringSelection(TopRight);
                    break;
                case RocketBayType.MidLeft:
                    MidLeft = NextScoringSelection(MidLeft);
                    break;
                case RocketBayType.MidRight:
                    MidRight = NextScoringSelection(MidRight);
                    break;
                case RocketBayType.LowLeft:
                    LowLeft = NextScoringSelection(LowLeft);
                    break;
                case RocketBayType.LowRight:
                    LowRight = NextScoringSelection(LowRight);
                    break;
            }
        }

        /// <summary>
        /// Cycle is None -&gt; Panel -&gt; PanelAndCargo -&gt; None. A bay needs
        /// three presses to return to where it started.
        /// </summary>
        private static BayScoringType NextScoringSelection(BayScoringType param)
        {
            // Starting at None also covers any value outside the four listed cases.
            BayScoringType retVal = BayScoringType.None;
            switch (param)
            {
                case BayScoringType.None: retVal = BayScoringType.Panel; break;
                case BayScoringType.Panel: retVal = BayScoringType.PanelAndCargo; break;
                case BayScoringType.PanelAndCargo: retVal = BayScoringType.None; break;
                // Cargo is never produced by this cycle. If it is set from outside, the
                // next press clears it.
                case BayScoringType.Cargo: retVal = BayScoringType.None; break;
            }
            return retVal;
        }

        /// <summary>
        /// The handler writes through these setters, so each change is pushed to the bound view.
        /// </summary>
        public BayScoringType TopLeft { get { return topLeft; } set { SetProperty(ref topLeft, value); } }
        public BayScoringType TopRight { get { return topRight; } set { SetProperty(ref topRight, value); } }
        public BayScoringType MidLeft { get { return midLeft; } set { SetProperty(ref midLeft, value); } }
        public BayScoringType MidRight { get { return midRight; } set { SetProperty(ref midRight, value); } }
        public BayScoringType LowLeft { get { return lowLeft; } set { SetProperty(ref lowLeft, value); } }
        public BayScoringType LowRight { get { return lowRight; } set { SetProperty(ref lowRight, value); } }


        public bool Complete { get { return complete; } set { SetProperty(ref complete, value); } }
        /// <summary>
        /// Returns every bay to None and clears Complete. Each setter raises its own change
        /// notification only if the value differs.
        /// </summary>
        public void Reset()
        {
            TopLeft = BayScoringType.None;
            TopRight = BayScoringType.None;
            MidLeft = BayScoringType.None;
            MidRight = BayScoringType.None;
            LowLeft = BayScoringType.None;
            LowRight = BayScoringType.None;
            Complete = false;
        }

    }
}
