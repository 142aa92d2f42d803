using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace RALVIDOR.Base.AttachedProperties
{
	/// <summary>
	/// Draws a half-transparent hint over a control. The adorned element must be a Control, or the
	/// Control property's cast throws.
	/// </summary>
	internal class WatermarkAdorner : Adorner
	{
		/// <summary>
		/// The child element that is used to display the Watermark.
		/// </summary>
		private readonly ContentPresenter contentPresenter;
		/// <summary>
		/// Initializes a new instance of the <see cref="WatermarkAdorner"/> class.
		/// </summary>
		/// <param name="adornedElement">The adorned element.</param>
		/// <param name="watermark">The watermark.</param>
		public WatermarkAdorner(UIElement adornedElement, object watermark)
			: base(adornedElement)
		{
			// Clicks and focus pass through the hint to the control underneath.
			this.IsHitTestVisible = false;

			// Margin and padding are read once here, so later changes to either do not move the
			// hint.
			contentPresenter = new ContentPresenter
				                   {
					                   Content = watermark,
					                   Opacity = 0.5,
					                   Margin = new Thickness(this.Control.Margin.Left + this.Control.Padding.Left, this.Control.Margin.Top + this.Control.Padding.Top, 0, 0)
				                   };

			// List-style controls centre the hint; ComboBox is excluded and keeps the top-left
			// position.
			if (this.Control is ItemsControl && !(this.Control is ComboBox))
			{
				this.contentPresenter.VerticalAlignment = VerticalAlignment.Center;
				this.contentPresenter.HorizontalAlignment = HorizontalAlignment.Center;
			}

			// Hide the control adorner when the adorned element is hidden
			Binding binding = new Binding("IsVisible") { Source = adornedElement, Converter = new BooleanToVisibilityConverter() };
			this.SetBinding(VisibilityProperty, binding);
		}

		/// <summary>
		/// Gets the number of visual child elements.
		/// </summary>
		protected override int VisualChildrenCount
		{
			// Must agree with GetVisualChild, which ignores the index and always returns the
			// single presenter.
			get { return 1; }
		}

		/// <summary>
		/// Gets the control for the watermarked element.
		/// </summary>
		private Control Control
		{
			get
			{
				return (Control)AdornedElement;
			}
		}

		/// <summary>
		/// Returns a specified child element from the visual tree.
		/// </summary>
		/// <param name="index">A 32-bit signed integer that represents the index value of the child element to return.</param>
		/// <returns>A <see cref="T:System.Windows.Media.Visual"/> that represents the child element. </returns>
		protected override Visual GetVisualChild(int index)
		{
			return this.contentPresenter;
		}

		/// <summary>
		/// Measures the watermark against the size of the adorned control.
		/// </summary>
		/// <param name="constraint">The available size.</param>
		/// <returns>The render size of the adorned control.</returns>
		protected override Size MeasureOverride(Size constraint)
		{
			// Uses the control's rendered size rather than the constraint, so the hint covers the
			// control exactly.
			this.contentPresenter.Measure(Control.RenderSize);
			return Control.RenderSize;
		}

		/// <summary>
		/// Overrides <see cref="M:System.Windows.Media.Visual.ArrangeCore(System.Windows.Rect)"/> and positions child elements.
		/// </summary>
		/// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
		/// <returns>The actual size that is used after the element is arranged in layout.</returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			this.contentPresenter.Arrange(new Rect(finalSize));
			return finalSize;
		}
	}
}
