using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;

namespace SylaDor.ValueConverters
{
    [ValueConversion(typeof(string), typeof(string))]
    public class PlainTextFileLoaderConverter : IValueConverter
    {
        /// <summary>
        /// One-way converter that returns a file's whole text, or a fixed message when there is no
        /// file to read.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string path = value as string;

            if (path != null)
            {
                // A missing file, a null path or a non-string value all give the fallback message.
                // Errors while opening or reading still throw.
                if (File.Exists(path))
                {
                    using (FileStream stream = File.OpenRead(path))
                    {
                        // StreamReader detects the encoding from a byte order mark and otherwise
                        // reads UTF-8.
                        using (TextReader reader = new StreamReader(stream))
                        {
                            return reader.ReadToEnd();
                        }
                    }
                }
            }

            return "File could not be loaded.";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
