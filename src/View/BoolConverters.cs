/*
 * Value converters for WPF bindings. One negates a bool in both directions. The other ties a radio
 * button or check box to the enum member named in the ConverterParameter: the control shows as
 * checked when the bound value equals that member, and checking it writes that member back.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;


namespace hc_browser_Settings2.View
{
    public class InvertBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null gives false; a bool is negated.
            return value != null && !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Uses the same negation as Convert, so an unchecked control writes true back to the
            // source.
            return value != null && !(bool)value;
        }
    }

    public class EnumBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var parameterString = parameter as string;
            // With no string parameter there is no member to compare against, so the binding uses
            // its fallback.
            if (parameterString == null)
                return DependencyProperty.UnsetValue;

            if (Enum.IsDefined(value.GetType(), value) == false)
                return DependencyProperty.UnsetValue;

            // For example, value Mode.Left with parameter "Left" parses to Mode.Left and gives
            // true, while parameter "Right" gives false.
            object parameterValue = Enum.Parse(value.GetType(), parameterString);

            return parameterValue.Equals(value);
        }

        /// <summary>
        /// Checking the box writes back the member named by the parameter, parsed into the
        /// binding's target enum type. Unchecking writes nothing.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var parameterString = parameter as string;
            if (parameterString == null)
                return DependencyProperty.UnsetValue;
            if (!Equals(value, true))
                return Binding.DoNothing;

            return Enum.Parse(targetType, parameterString);
        }
    }
}
