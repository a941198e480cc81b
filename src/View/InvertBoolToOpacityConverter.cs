/*
 * Converter that dims an element while a bound bool is true: true maps to a reduced opacity, and
 * any other value maps to full opacity 1.
 */
using System;
using System.Globalization;
using System.Windows.Data;


namespace hc_browser_Settings2.View
{
    public class InvertBoolToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double opacity = 0.5;
            if (parameter != null)
            {
                // The parameter is parsed with the invariant culture, so "0.3" means 0.3 in every
                // locale; without a parameter, true gives 0.5.
                opacity = System.Convert.ToDouble(parameter.ToString(), CultureInfo.InvariantCulture);
            }

            // je mehr truthy, desto geringer die Opacity
            return (value is bool && (bool)value) ? opacity : 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any opacity below 1 converts back to true.
            return value is double && (double)value < 1;
        }
    }

    
}
