/*
 * Builds the view model of one schedule day from a ScheduleParameterDaysEventWizard. It copies the
 * day's times and match count, then wraps each break and each cycle entry in its own view model
 * inside ObservableCollections. StartTime also drives DOW, which has a private setter, so the day
 * of week follows whatever start time the UI binds in. The nested view models keep their own
 * copies of the values, so edits made through them stay in those objects.
 */
using RALVIDOR.Contract;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    public class ScheduleParameterDaysEventWizardViewModel : BindableBase
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="param">Param object to build the view model with.</param>
        public ScheduleParameterDaysEventWizardViewModel(ScheduleParameterDaysEventWizard param)
        {
            this.RALVIDORScheduleParameterDayId = param.RALVIDORScheduleParameterDayId;
            this.StartTime = param.StartTime;
            this.EndTime = param.EndTime;
            // Replaces the DOW that the StartTime setter just derived, so after construction DOW
            // comes from the param, not from StartTime. Later StartTime changes recompute it.
            this.DOW = param.DOW;
            this.HowManyMatches = param.HowManyMatches;
            // Filled completely before being assigned, so Breaks raises a single PropertyChanged.
            // param.Breaks must not be null, because foreach over null throws; the same holds for
            // param.Cycles below.
            ObservableCollection<ScheduleParameterBreaksEventWizardViewModel> tempBreaks = new ObservableCollection<ScheduleParameterBreaksEventWizardViewModel>();
            foreach (ScheduleParameterBreaksEventWizard breakParam in param.Breaks)
            {
                ScheduleParameterBreaksEventWizardViewModel breakViewModel = new ScheduleParameterBreaksEventWizardViewModel(breakParam);
                tempBreaks.Add(breakViewModel);
            }
            this.Breaks = tempBreaks;
            ObservableCollection<ScheduleParameterCyclesEventWizardViewModel> tempCycles = new ObservableCollection<ScheduleParameterCyclesEventWizardViewModel>();
            foreach (ScheduleParameterCyclesEventWizard cyclesParam in param.Cycles)
            {
                ScheduleParameterCyclesEventWizardViewModel cyclesViewModel = new ScheduleParameterCyclesEventWizardViewModel(cyclesParam);
                tempCycles.Add(cyclesViewModel);
            }
            this.Cycles = tempCycles;
        }

        #endregion

        #region Public Variables

        public Guid RALVIDORScheduleParameterDayId { get; set; }

        private DateTime startTime;
        public DateTime StartTime
        {
            get => startTime;
            set
            {
                SetProperty(ref startTime, value);
                // Recomputed on every assignment, after SetProperty; a start time falling on a
                // Saturday gives DayOfWeek.Saturday.
                DOW = value.DayOfWeek;
            }
        }

        private DateTime endTime;
        public DateTime EndTime
        {
            get => endTime;
            set
            {
                // Unlike StartTime, this touches no other property and is not checked against
                // StartTime.
                SetProperty(ref endTime, value);
            }
        }

        private DayOfWeek dow;
        public DayOfWeek DOW
        {
            get => dow;
            private set => SetProperty(ref dow, value);
        }

        private int howManyMatches;
        public int HowManyMatches
        {
            get => howManyMatches;
            set => SetProperty(ref howManyMatches, value);
        }

        private ObservableCollection<ScheduleParameterBreaksEventWizardViewModel> breaks;
        public ObservableCollection<ScheduleParameterBreaksEventWizardViewModel> Breaks
        {
            get => breaks;
            set => SetProperty(ref breaks, value);
        }

        private ObservableCollection<ScheduleParameterCyclesEventWizardViewModel> cycles;
        public ObservableCollection<ScheduleParameterCyclesEventWizardViewModel> Cycles
        {
            get => cycles;
            set => SetProperty(ref cycles, value);
        }

        #endregion
    }
}
