/*
 * Turns a TreeViewItem into a left margin proportional to its nesting depth, so tree rows can be
 * indented.
 */
using System;
using System.Windows.Media.Effects;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
using System.Windows.Controls;

namespace RALVIDOR.Infrastructure.Converters
{
    public class TreeViewLevelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            const double MarginWidth = 13;
            if (value is TreeViewItem)
            {
                int countLevel=0;
                var tv = value as TreeViewItem;
                var parentTv = ItemsControl.ItemsControlFromItemContainer(tv) as TreeViewItem;
                // Counts TreeViewItem ancestors by walking up through the owning containers. A
                // top-level item's owner is the TreeView itself, so the count stays at 0 for it.
                // An item two levels down yields 2, giving a left margin of 26.
                while (parentTv != null)
                {
                    countLevel++;
                    parentTv = ItemsControl.ItemsControlFromItemContainer(parentTv) as TreeViewItem;
                }
                return new Thickness(countLevel * MarginWidth, 0,0,0);

            }
            // Any other value gets a single 13-unit indent.
            return new Thickness(MarginWidth, 0,0,0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return 0;
        }
    }
}
