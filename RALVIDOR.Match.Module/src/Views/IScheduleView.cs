/*
 * Schedule view contract with a call that selects a given ScheduleDetailInfo.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Views
{
    public interface IScheduleView
    {
        void SelectedItem(ScheduleDetailInfo item);
    }
}
