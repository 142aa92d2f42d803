/*
 * Holds per-match cargo counts for display, each split into an autonomous and a teleop figure
 * whose setters keep a matching total in step, plus a sensor miscount figure that drives an okay
 * flag. Every part setter stores its own value through SetProperty first and then reassigns the
 * total from both parts, so bindings see the part change and then the total change. The totals and
 * Counts_Okay have public setters of their own, but any value written there directly is replaced
 * the next time a part or Sensor_Miscounts is set.
 */
using Prism.Mvvm;

namespace RALVIDOR.GameSpecific.Module.Match.ViewModels
{
    public class GameDetailsExitStatus : BindableBase
    {
        private int rawCount_Auto;
        public int RawCount_Auto
        {
            get { return rawCount_Auto; }
            set
            {
                this.SetProperty(ref rawCount_Auto, value);
                // The sum reads the property that SetProperty has just updated; computing it
                // before that call would add the old value. Example: Auto set to 3 and then Teleop
                // set to 4 gives a total of 7.
                RawCount_Total = RawCount_Auto + RawCount_Teleop;
            }
        }

        private int rawCount_Teleop;
        public int RawCount_Teleop
        {
            get { return rawCount_Teleop; }
            set
            {
                this.SetProperty(ref rawCount_Teleop, value);
                RawCount_Total = RawCount_Auto + RawCount_Teleop;
            }
        }

        private int rawCount_Total;
        public int RawCount_Total
        {
            get { return rawCount_Total; }
            set { this.SetProperty(ref rawCount_Total, value); }
        }

        private int manualRedCargoAuto;
        public int ManualRedCargo_Auto
        {
            get { return manualRedCargoAuto; }
            set
            {
                this.SetProperty(ref manualRedCargoAuto, value);
                // Same pattern as the raw counts: store the part first, then recompute the total
                // from both parts.
                ManualRedCargo_Total = ManualRedCargo_Auto + ManualRedCargo_Teleop;
            }
        }

        private int manualRedCargoTeleop;
        public int ManualRedCargo_Teleop
        {
            get { return manualRedCargoTeleop; }
            set
            {
                this.SetProperty(ref manualRedCargoTeleop, value);
                ManualRedCargo_Total = ManualRedCargo_Auto + ManualRedCargo_Teleop;
            }
        }

        private int manualRedCargoTotal;
        public int ManualRedCargo_Total
        {
            get { return manualRedCargoTotal; }
            set { this.SetProperty(ref manualRedCargoTotal, value); }
        }

        private int manualBlueCargo_Auto;
        public int ManualBlueCargo_Auto
        {
            get { return manualBlueCargo_Auto; }
            set
            {
                this.SetProperty(ref manualBlueCargo_Auto, value);
                ManualBlueCargo_Total = ManualBlueCargo_Auto + ManualBlueCargo_Teleop;
            }
        }

        private int manualBlueCargo_Teleop;
        public int ManualBlueCargo_Teleop
        {
            get { return manualBlueCargo_Teleop; }
            set
            {
                this.SetProperty(ref manualBlueCargo_Teleop, value);
                ManualBlueCargo_Total = ManualBlueCargo_Auto + ManualBlueCargo_Teleop;
            }
        }

        private int manualBlueCargo_Total;
        public int ManualBlueCargo_Total
        {
            get { return manualBlueCargo_Total; }
            set { this.SetProperty(ref manualBlueCargo_Total, value); }
        }

        private int sensor_miscounts;
        public int Sensor_Miscounts
        {
            get { return sensor_miscounts; }
            set
            {
                this.SetProperty(ref sensor_miscounts, value);
                // Zero or any negative count counts as okay; for example 2 sets Counts_Okay false
                // and 0 sets it back to true.
                Counts_Okay = (sensor_miscounts <= 0);
            }
        }

        private bool counts_Okay;
        public bool Counts_Okay
        {
            get { return counts_Okay; }
            set { this.SetProperty(ref counts_Okay, value); }
        }

        /// <summary>
        /// Sensor_Miscounts starts at 0 without passing through its setter, so Counts_Okay would
        /// otherwise stay at the bool default of false while the count already reads as okay.
        /// </summary>
        public GameDetailsExitStatus()
        {
            // Default state is counts are okay
            Counts_Okay = true; 
        }
    }
}
