/*
 * Visibility converter built on the generic boolean base, passing Visible then Collapsed as its
 * two values.
 */
using System.Windows;

namespace RALVIDOR.Base.Converters
{
    public sealed class GenericBooleanToVisibilityConverter : GenericBooleanConverter<Visibility>
    {
        public GenericBooleanToVisibilityConverter() : base(Visibility.Visible, Visibility.Collapsed) { }
    }
}
