/*
 * Chooses a WPF DataTemplate for a CubePlacementType item by looking up one of four keyed template
 * resources, starting from the container element. A null item, or an enum value with no matching
 * case, returns null so WPF applies no selected template.
 */
namespace RALVIDOR.GameSpecific.Module.DataTemplateSelectors
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using S2018.Enums;
    
    public class CubePlacementSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var retval = default(DataTemplate);
            
            try
            {
                if (item != null)
                {
                    switch ((CubePlacementType)item)
                    {
                        case CubePlacementType.None:
                            // FindResource searches up from the container through its resource
                            // scopes. A missing key throws, and so does a container that is not a
                            // FrameworkElement.
                            retval = (DataTemplate)((FrameworkElement)container).FindResource("cubePlacementNoneTemplate");
                            break;
                        case CubePlacementType.Placed:
                            retval = (DataTemplate)((FrameworkElement)container).FindResource("cubePlacementPlacedTemplate");
                            break;
                        case CubePlacementType.PlacedAndPlayed:
                            retval = (DataTemplate)((FrameworkElement)container).FindResource("cubePlacementPlacedAndPlayedTemplate");
                            break;
                        case CubePlacementType.Played:
                            retval = (DataTemplate)((FrameworkElement)container).FindResource("cubePlacementPlayedTemplate");
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is written to the console and then rethrown unchanged, so callers
                // still receive it.
                Console.WriteLine(e);
                throw;
            }
            
            return retval;
        }
    }
}
