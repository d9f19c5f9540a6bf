/*
 * Converts a list of request/response pairs into a file path for a web view, returning a bundled
 * not-found page when the archived page file is missing and null when no pair carries a web
 * response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Data;
using SylaDor.Entities.Http;
using SylaDor.Utils;

namespace SylaDor.ValueConverters
{
    [ValueConversion(typeof(List<HttpRequestResponsePair>), typeof(string))]
    public class WebsiteOpenerConverter : IValueConverter
    {
        /// <summary>
        /// Returned when the resolved archive path is empty or names no existing file.
        /// </summary>
        readonly string webpageNotFoundPath = "pack://siteoforigin:,,,/Webpages/webpage_not_found.html";

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            var reqResPairs = value as List<HttpRequestResponsePair>;

            // The parameter must be non-null, though its value is never read.
            if (reqResPairs != null && parameter != null && reqResPairs.Count > 0)
            {
                if (reqResPairs.Exists(r => r.Response != null && r.Response.IsWebresponse))
                {
                    // The Archive value from the first pair with a web response is combined with a
                    // base path that PathHelper.UpDirectories derives from the first pair's origin
                    // file.
                    string path = Path.GetFullPath(Path.Combine(
                        PathHelper.UpDirectories(1, reqResPairs[0].EventHttp.FileOfOrigin.FullPath),
                        reqResPairs.Find(r=>r.Response != null && r.Response.IsWebresponse).Response.Archive));
                    if (string.IsNullOrEmpty(path) || !File.Exists(path))
                    {
                        return webpageNotFoundPath;
                    }

                    return path;
                }
            }

            return null;
        }

        /// <summary>
        /// One-way conversion: nothing is written back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            /* Optional method */
            return null;
        }
    }
}
