/*
 * Two view enums, each numbered from 1 rather than 0.
 */
namespace RALVIDOR.EventWizard.Module.ViewModels
{
    public enum EntryMode 
    { 
        Download = 1, 
        ManualOrDownload
    }

    public enum DayDisplayMode
    {
        TodayOnly = 1,
        AllAwards
    }
}
