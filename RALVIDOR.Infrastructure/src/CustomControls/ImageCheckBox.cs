/*
 * Defines a CheckBox subclass whose look comes from a default style keyed to its own type. It adds
 * three dependency properties for that style's template to bind to: an image source, a border
 * visibility and a caption string.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RALVIDOR.Infrastructure.CustomControls
{
    [TemplatePart(Name = "PART_TextBlock", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_Image", Type = typeof(System.Windows.Controls.Image))] 
    public class ImageCheckBox : System.Windows.Controls.CheckBox
    {
        #region Dependency properties
        /// <summary>
        /// The default is null, so no image is set until Source is assigned or bound.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(System.Windows.Media.ImageSource), typeof(ImageCheckBox), new PropertyMetadata(null));
        public System.Windows.Media.ImageSource Source
        {
            get { return (System.Windows.Media.ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// The default is Hidden, which in WPF keeps the element's layout space while it is
        /// invisible, unlike Collapsed.
        /// </summary>
        public static readonly DependencyProperty BorderVisibilityProperty =
            DependencyProperty.Register("BorderVisibility", typeof(System.Windows.Visibility), typeof(ImageCheckBox), new PropertyMetadata(Visibility.Hidden));
        public System.Windows.Visibility BorderVisibility
        {
            get { return (System.Windows.Visibility)GetValue(BorderVisibilityProperty); }
            set { SetValue(BorderVisibilityProperty, value); }
        }

        public static readonly DependencyProperty CheckBoxTextProperty =
            DependencyProperty.Register("CheckBoxText", typeof(string), typeof(ImageCheckBox), new PropertyMetadata(""));
        public string CheckBoxText
        {
            get { return (string)GetValue(CheckBoxTextProperty); }
            set { SetValue(CheckBoxTextProperty, value); }
        }
        #endregion

        /// <summary>
        /// Overriding the default style key makes WPF look up a style keyed to
        /// typeof(ImageCheckBox) in theme resources. Without it, the control would render with the
        /// inherited CheckBox style.
        /// </summary>
        static ImageCheckBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageCheckBox), new FrameworkPropertyMetadata(typeof(ImageCheckBox)));
        }
    }
}
