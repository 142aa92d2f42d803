/*
 * Holds the schedule list bound to a grid together with its selected index and item, and an
 * enabled flag. UpdateCurrentSchedule swaps in a new collection and either restores the previous
 * selection index or toggles UpdateNextMatchIndex as a signal for the view to move the selection.
 * SelectedItem forwards any property change of the chosen row as a change of
 * CurrentSchedule.SelectedItem.
 */
using Prism.Mvvm;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace RALVIDOR.Match.Module.ViewModels
{
    class ScheduleViewModel : BindableBase
    {
        private int selectedIndex = -1;
        private bool isEnabled = true;
        private ObservableCollection<ScheduleDetailViewModel> scheduleDetails;

        public ObservableCollection<ScheduleDetailViewModel> CurrentSchedule
        {
            get { return scheduleDetails; }
            // The index is reset to -1 before the new list is raised so the view does not keep an
            // index from the old list that may be out of range for the new one.
            set { this.SelectedIndex = -1; SetProperty(ref this.scheduleDetails, value); }
        }

        private void SelectedItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("CurrentSchedule.SelectedItem");
        }

        public void UpdateCurrentSchedule(ObservableCollection<ScheduleDetailViewModel> scheduleParam, bool indexUpdate)
        {
            // The old index is captured before the setter resets it; e.g. index 4 becomes -1, then
            // is restored to 4 when indexUpdate is false.
            var OldIndex = this.SelectedIndex;
            this.CurrentSchedule = scheduleParam;

            if (indexUpdate)
            {
                // Toggled rather than set to true, so every call raises a change even if the value
                // was already true.
                this.UpdateNextMatchIndex = !this.UpdateNextMatchIndex;
            }
            else
            {
                this.SelectedIndex = OldIndex;
            }
        }

        private bool updateNextMatchIndex;

        public bool UpdateNextMatchIndex
        {
            get { return this.updateNextMatchIndex; }
            set { this.SetProperty(ref this.updateNextMatchIndex, value); }
        }

        public int SelectedIndex
        {
            get { return this.selectedIndex; }
            set { this.SetProperty(ref this.selectedIndex, value); }
        }

        ScheduleDetailViewModel selectedItem;
        public ScheduleDetailViewModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // The previous row is unhooked before replacement so it stops forwarding changes;
                // the new row is hooked only after SetProperty stores it.
                if (selectedItem != null)
                    selectedItem.PropertyChanged -= SelectedItem_PropertyChanged;
                SetProperty(ref selectedItem, value);
                if (selectedItem != null)
                    selectedItem.PropertyChanged += SelectedItem_PropertyChanged;
            }
        }

        public bool IsEnabled { get => isEnabled; set => this.SetProperty(ref this.isEnabled, value); }
    }
}
