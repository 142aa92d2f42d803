/*
 * Chooses between two externally assigned templates for a schedule entry, depending on whether its
 * match status equals "Complete".
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using RALVIDOR.Contract;

#endregion

namespace RALVIDOR.Match.Module.Views
{
    public class Blue2Selector : DataTemplateSelector
    {
        public DataTemplate Blue2CompleteTemplate
        {
            get;
            set;
        }

        public DataTemplate Blue2IncompleteTemplate
        {
            get;
            set;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ScheduleDetailInfo p = item as ScheduleDetailInfo;
            // Any item that is null, is not a ScheduleDetailInfo, or has no Match falls through to
            // the incomplete template.
            if (p != null && p.Match != null && p.Match.MatchStatus.Equals("Complete"))
            {
                return Blue2CompleteTemplate;
            }

            return Blue2IncompleteTemplate;
        }
    }
}
