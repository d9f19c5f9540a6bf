using System;
using System.Globalization;
using System.Windows.Data;

namespace SylaDor.ValueConverters
{
    /// <summary>
    /// One-way string-to-Uri converter for binding a file path to an HTML source.
    /// </summary>
    [ValueConversion(typeof(string), typeof(Uri))]
    public class HTMLFileLoaderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string path = value as string;

            if(path != null)
            {
                // An empty path yields null, because new Uri("") would throw UriFormatException.
                if (string.IsNullOrEmpty(path))
                {
                    return null;
                }
                else
                {
                    // Uri(string) needs an absolute path or URI; a relative one throws
                    // UriFormatException.
                    return new Uri(path);
                }
            }
            else
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; the target never writes back.
            return null;
        }
    }
}
