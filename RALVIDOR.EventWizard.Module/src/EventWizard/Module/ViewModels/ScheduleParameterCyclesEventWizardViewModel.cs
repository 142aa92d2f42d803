/*
 * Wraps one cycle-time adjustment of a schedule day in bindable properties, copying the
 * ScheduleParameterCyclesEventWizard values and raising change notifications through Prism's
 * SetProperty. AdjustmentSeconds can only be set from inside the class and follows
 * AdjustmentMinutes.
 */
using RALVIDOR.Contract;
using Prism.Mvvm;
using System;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    public class ScheduleParameterCyclesEventWizardViewModel : BindableBase
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="param">Param object to build the view model with.</param>
        public ScheduleParameterCyclesEventWizardViewModel(ScheduleParameterCyclesEventWizard param)
        {
            this.RALVIDORScheduleParameterDayId = param.RALVIDORScheduleParameterDayId;
            this.AfterMatchNumber = param.AfterMatchNumber;
            this.AfterMatchNumberHistory = param.AfterMatchNumber;
            // The next line overwrites this value, because the AdjustmentMinutes setter recomputes
            // seconds. After construction, seconds equal minutes times 60, whatever
            // param.AdjustmentSeconds held.
            this.AdjustmentSeconds = param.AdjustmentSeconds;
            this.AdjustmentMinutes = param.AdjustmentMinutes;
        }

        #endregion

        #region Public Variables

        public Guid RALVIDORScheduleParameterDayId { get; set; }

        private int afterMatchNumberHistory;
        public int AfterMatchNumberHistory
        {
            get => afterMatchNumberHistory;
            set => SetProperty(ref afterMatchNumberHistory, value);
        }

        private int afterMatchNumber;
        public int AfterMatchNumber
        {
            get => afterMatchNumber;
            set => SetProperty(ref afterMatchNumber, value);
        }

        /// <summary>
        /// Not set by the constructor, so it starts at TimeSpan.Zero until assigned from outside.
        /// </summary>
        private TimeSpan resultingCycleTime;
        public TimeSpan ResultingCycleTime
        {
            get => resultingCycleTime;
            set => SetProperty(ref resultingCycleTime, value);
        }

        private double adjustmentMinutes;
        public double AdjustmentMinutes
        {
            get => adjustmentMinutes;
            set
            {
                SetProperty(ref adjustmentMinutes, value);

                // Runs even when SetProperty found the minutes unchanged; for example, 2.5 minutes
                // gives 150 seconds.
                AdjustmentSeconds = value * 60;
            }
        }

        private double adjustmentSeconds;
        public double AdjustmentSeconds
        {
            get => adjustmentSeconds;
            private set => SetProperty(ref adjustmentSeconds, value);
        }

        #endregion
    }
}
