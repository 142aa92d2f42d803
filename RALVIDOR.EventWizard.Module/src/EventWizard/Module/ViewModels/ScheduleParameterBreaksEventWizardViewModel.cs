/*
 * Wraps one break entry of a schedule day in bindable properties for the event wizard views,
 * copying each value from the ScheduleParameterBreaksEventWizard given to the constructor. Every
 * property except the day id goes through Prism's SetProperty, which stores the value and raises
 * PropertyChanged only when it differs from the current one.
 */
using RALVIDOR.Contract;
using Prism.Mvvm;
using System;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    public class ScheduleParameterBreaksEventWizardViewModel : BindableBase
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="param">Param object to build the view model with.</param>
        public ScheduleParameterBreaksEventWizardViewModel(ScheduleParameterBreaksEventWizard param)
        {
            this.RALVIDORScheduleParameterDayId = param.RALVIDORScheduleParameterDayId;
            this.AfterMatchNumber = param.AfterMatchNumber;
            // Seeded from the same source as AfterMatchNumber, so both start equal. This class
            // never updates it again, so it keeps the loaded value while AfterMatchNumber is
            // edited through binding.
            this.AfterMatchNumberHistory = param.AfterMatchNumber;
            this.StartTime = param.StartTime;
            this.Description = param.Description;
            this.Length = param.Length;
            this.IsLunch = param.IsLunch;
        }

        #endregion

        #region Public Variables

        /// <summary>
        /// Plain auto-property, so replacing the id raises no change notification, unlike the
        /// properties below.
        /// </summary>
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

        private DateTime startTime;
        public DateTime StartTime
        {
            get => startTime;
            set => SetProperty(ref startTime, value);
        }

        private string description;
        public string Description
        {
            get => description;
            set => SetProperty(ref description, value);
        }

        private int length;
        public int Length
        {
            get => length;
            set => SetProperty(ref length, value);
        }

        private bool isLunch;
        public bool IsLunch
        {
            get => isLunch;
            set => SetProperty(ref isLunch, value);
        }

        #endregion
    }
}
