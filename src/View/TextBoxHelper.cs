using System.Windows;
using System.Windows.Controls;


namespace hc_browser_Settings2.View
{
    public static class TextBoxHelper
    {
        // Manchmal reichen TwoWay-Binding und UpdateTrigger=PropertyChanged nicht aus:
        // Markieren einen Text per Drag & Drop oder Doppelklick, ist der korrekt markierte
        // Text in der VM oder z. B. per custom Binding in anderen Elementen bekannt?
        public static readonly DependencyProperty SelectedTextProperty =
            DependencyProperty.RegisterAttached("SelectedText",
                typeof(string),
                typeof(TextBoxHelper),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnSelectedTextChanged));

        public static string GetSelectedText(DependencyObject obj)
        {
            return (string)obj.GetValue(SelectedTextProperty);
        }

        public static void SetSelectedText(DependencyObject obj, string value)
        {
            obj.SetValue(SelectedTextProperty, value);
        }

        private static void OnSelectedTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Setting the property to null turns listening off. Any non-null string, even an empty
            // one, turns it on.
            if (!(d is TextBox textBox)) return;
            // aktiviere Empfangen, werte exit AttachedProperty aktiviert wurde
            if (e.OldValue == null && e.NewValue != null)
            {
                // From here on, every selection change is pushed back into the bound property.
                textBox.SelectionChanged += TextBox_SelectionChanged;
            }
            // deaktiviere Empfang
            else if (e.OldValue != null && e.NewValue == null)
            {
                textBox.SelectionChanged -= TextBox_SelectionChanged;
            }
            // noch nicht korrekt markierten Text ermitteln und korrekt markieren
            if (!(e.NewValue is string selectedText) || selectedText == textBox.SelectedText) return;
            var index = textBox.Text.IndexOf(selectedText, System.StringComparison.Ordinal);
            if (index >= 0) textBox.Select(index, selectedText.Length);
        }

        private static void TextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (!(sender is TextBox textBox)) return;
            SetSelectedText(textBox, textBox.SelectedText);
        }
    }
}
