/*
 * Turns a tree view item into a left indent of 13 for each ancestor tree item.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace RALVIDOR.Base.Converters
{
	public class TreeViewLevelConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			double marginMultiplier = 13.0;

			TreeViewItem item = value as TreeViewItem;

			if (item != null)
			{
				int lvl = 0;
				TreeViewItem parentItem = ItemsControl.ItemsControlFromItemContainer(item) as TreeViewItem;
				// Walks up container owners until one isn't a TreeViewItem: a root item gives 0, a
				// grandchild gives 2 × 13 = 26.
				while (parentItem != null)
				{
					lvl++;
					parentItem = ItemsControl.ItemsControlFromItemContainer(parentItem) as TreeViewItem;
				}

				return new Thickness(lvl * marginMultiplier, 0, 0, 0);
			}

			// Input that isn't a TreeViewItem, including null, gets one level, 13.
			return new Thickness(marginMultiplier, 0, 0, 0);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return 0;
		}
	}
}
