// Stand-in for Syncfusion.Windows.Controls.Input (Syncfusion.SfInput.WPF): SfTextBoxExt, a TextBox that
// completes typed text from AutoCompleteSource (SuggestAppend: appends the rest of the first match, selected),
// and the SuggestionMode/AutoCompleteMode enums the view models use.
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Syncfusion.Windows.Controls.Input
{
    public enum SuggestionMode { StartsWith, StartsWithCaseSensitive }

    public enum AutoCompleteMode { None, SuggestAppend }

    public class SfTextBoxExt : TextBox
    {
        public static readonly DependencyProperty AutoCompleteSourceProperty = DependencyProperty.Register("AutoCompleteSource", typeof(IEnumerable), typeof(SfTextBoxExt));
        public static readonly DependencyProperty AutoCompleteModeProperty = DependencyProperty.Register("AutoCompleteMode", typeof(AutoCompleteMode), typeof(SfTextBoxExt), new PropertyMetadata(AutoCompleteMode.None));
        public static readonly DependencyProperty SuggestionModeProperty = DependencyProperty.Register("SuggestionMode", typeof(SuggestionMode), typeof(SfTextBoxExt), new PropertyMetadata(SuggestionMode.StartsWith));
        public static readonly DependencyProperty ShowSuggestionsOnFocusProperty = DependencyProperty.Register("ShowSuggestionsOnFocus", typeof(bool), typeof(SfTextBoxExt));

        public IEnumerable AutoCompleteSource { get => (IEnumerable)GetValue(AutoCompleteSourceProperty); set => SetValue(AutoCompleteSourceProperty, value); }
        public AutoCompleteMode AutoCompleteMode { get => (AutoCompleteMode)GetValue(AutoCompleteModeProperty); set => SetValue(AutoCompleteModeProperty, value); }
        public SuggestionMode SuggestionMode { get => (SuggestionMode)GetValue(SuggestionModeProperty); set => SetValue(SuggestionModeProperty, value); }
        public bool ShowSuggestionsOnFocus { get => (bool)GetValue(ShowSuggestionsOnFocusProperty); set => SetValue(ShowSuggestionsOnFocusProperty, value); }

        private bool completing;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            bool typedAtEnd = e.Changes.Any(c => c.AddedLength > 0) && CaretIndex == Text.Length;
            if (completing || !typedAtEnd || Text.Length == 0 || AutoCompleteSource == null
                || AutoCompleteMode != AutoCompleteMode.SuggestAppend) return;
            StringComparison comparison = SuggestionMode == SuggestionMode.StartsWithCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            string typed = Text;
            string match = AutoCompleteSource.Cast<object>().Select(o => o?.ToString()).FirstOrDefault(s => s != null && s.Length > typed.Length && s.StartsWith(typed, comparison));
            if (match == null) return;
            completing = true;
            Text = typed + match.Substring(typed.Length);
            Select(typed.Length, Text.Length - typed.Length);
            completing = false;
        }
    }
}
