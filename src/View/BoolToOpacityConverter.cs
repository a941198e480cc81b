/*
 * Maps a bool to an opacity: true gives 1.0, and anything else gives 0.5 or the converter
 * parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace hc_browser_Settings2.View
{
	public class BoolToOpacityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var visible = 0.5;
			if (parameter != null)
			{
				// The parameter is parsed with the invariant culture, so "0.3" yields 0.3 whatever
				// the UI culture is.
				visible = System.Convert.ToDouble(parameter.ToString(), CultureInfo.InvariantCulture);
			}
			return value is bool && (bool) value ? 1.0 : visible;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Only a double of at least 1.0 converts back to true.
			return value is double && (double)value >= 1.0;
		}
	}
}
