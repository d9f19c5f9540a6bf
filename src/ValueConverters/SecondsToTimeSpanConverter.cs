/*
 * Converts a seconds count held as a double to a TimeSpan and back, with zero for any other input
 * type.
 */
using System;
using System.Windows.Data;

namespace SylaDor.ValueConverters
{
    [ValueConversion(typeof(double), typeof(TimeSpan))]
    public class SecondsToTimeSpanConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // For example, 90.5 becomes 00:01:30.5, while 90 boxed as an int is not a double and
            // yields zero.
            if (value is double)
                return TimeSpan.FromSeconds((double)value);
            return TimeSpan.FromSeconds(0d);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is TimeSpan)
                return ((TimeSpan)value).TotalSeconds;
            return 0d;
        }
    }
}
