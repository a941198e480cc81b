/*
 * Generic converter that maps a bool to one of two values of type T; BooleanToVisibilityConverter
 * fixes that pair to Visible and Collapsed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace hc_browser_Settings2.View
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Collections.Generic;

    public class BooleanConverter<T> : IValueConverter
    {
        public BooleanConverter(T trueValue, T falseValue)
        {
            True = trueValue;
            False = falseValue;
        }
        public T True { get; set; }
        public T False { get; set; }
        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any non-null parameter inverts the mapping; for example, true with parameter "x"
            // gives Collapsed.
            if (parameter != null) return (value is bool && (bool)value) ? False : True;
            // A null or non-bool value is treated as false.
            return (value is bool && (bool)value) ? True : False;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter is ignored here: the result is true only when the value equals True,
            // even for an inverted binding.
            return value is T && EqualityComparer<T>.Default.Equals((T)value, True);
        }
    }

    public sealed class BooleanToVisibilityConverter : BooleanConverter<Visibility>
    {
        public BooleanToVisibilityConverter() : base(Visibility.Visible, Visibility.Collapsed) { }
    }

}
