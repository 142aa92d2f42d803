/*
 * Picks a row template for a schedule entry: the complete template once its match status is
 * "Complete", otherwise the incomplete one.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using RALVIDOR.Contract;

#endregion

namespace RALVIDOR.Match.Module.Views
{
    public class Red1Selector : DataTemplateSelector
    {
        public DataTemplate Red1CompleteTemplate
        {
            get;
            set;
        }

        public DataTemplate Red1IncompleteTemplate
        {
            get;
            set;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ScheduleDetailInfo p = item as ScheduleDetailInfo;
            // Null items, other item types and entries with no Match all get the incomplete
            // template.
            if (p != null && p.Match != null && p.Match.MatchStatus.Equals("Complete"))
            {
                return Red1CompleteTemplate;
            }

            return Red1IncompleteTemplate;
        }
    }
}
