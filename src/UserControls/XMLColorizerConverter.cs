using System;
using System.Windows.Data;
using ColorCode;
using System.Globalization;

namespace SylaDor.UserControls
{
    public class XMLColorizerConverter : IValueConverter 
    {
        /// <summary>
        /// One colorizer per converter instance, reused for every conversion.
        /// </summary>
        CodeColorizer colorizer = new CodeColorizer();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string xml = value as string;

            if (value == null)
            {
                // Null input yields null rather than an empty string.
                return null;
            }

            // ColorCode returns the XML as HTML markup with colour styling.
            return colorizer.Colorize(xml, Languages.Xml);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; colorized markup cannot be turned back into source.
            throw new NotSupportedException();
        }
    }
}
