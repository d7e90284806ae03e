/*
 * Lets several checkable controls share one enum value. A control is checked when the bound value
 * equals its converter parameter.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace SYCON.net_XML_to_Siemens_SCL_Converter
{
    [ValueConversion(typeof(Enum), typeof(bool))]
    public class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            return value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Unchecking returns Binding.DoNothing, so only the control that becomes checked
            // writes its parameter back.
            return value.Equals(true) ? parameter : Binding.DoNothing;
        }
    }
}
