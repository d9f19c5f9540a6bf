/*
 * Maps a ProtocolType to a fixed colour brush for WPF bindings. The brushes are built once from
 * the public colour constants, and the mapping runs one way only.
 */
using System;
using System.Windows.Data;
using SylaDor.Entities.Base;
using System.Windows.Media;
using System.Globalization;

namespace SylaDor.ValueConverters
{
    /// <summary>
    /// The attribute only declares the source and target types for tooling; Convert does not check
    /// targetType.
    /// </summary>
    [ValueConversion(typeof(ProtocolType), typeof(SolidColorBrush))]
    public class ProtocolTypeToSolidBrushConverter : System.Windows.Data.IValueConverter
    {
        // Colors
        public static readonly Color
            Color_HTTP = Color.FromRgb(0xE5, 0x27, 0x00),
            Color_Email_IMAP = Color.FromRgb(0x09, 0xFF, 0x00),
            Color_Email_POP3 = Color.FromRgb(0x04, 0x7F, 0x00),
            Color_Email_SMTP = Color.FromRgb(0x02, 0x40, 0x00),
            Color_IM_YMSG = Color.FromRgb(0xDA, 0x05, 0xFF),
            Color_IM_XMPP = Color.FromRgb(0xC5, 0x05, 0xE5),
            Color_IM_MSN = Color.FromRgb(0x6D, 0x03, 0x7F),
            Color_IM_ICQ = Color.FromRgb(0x37, 0x01, 0x40),
            Color_SIP = Color.FromRgb(0xFF, 0xC5, 0x00);

        // SolidBrushes (cache)
        private static readonly SolidColorBrush
            SolidBrush_HTTP = new SolidColorBrush(Color_HTTP),
            SolidBrush_Email_IMAP = new SolidColorBrush(Color_Email_IMAP),
            SolidBrush_Email_POP3 = new SolidColorBrush(Color_Email_POP3),
            SolidBrush_Email_SMTP = new SolidColorBrush(Color_Email_SMTP),
            SolidBrush_IM_YMSG = new SolidColorBrush(Color_IM_YMSG),
            SolidBrush_IM_XMPP = new SolidColorBrush(Color_IM_XMPP),
            SolidBrush_IM_MSN = new SolidColorBrush(Color_IM_MSN),
            SolidBrush_IM_ICQ = new SolidColorBrush(Color_IM_ICQ),
            SolidBrush_SIP = new SolidColorBrush(Color_SIP);

        /// <summary>
        /// Each call returns one of the shared static brushes, so every binding for the same
        /// protocol gets the same instance rather than a new brush.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Because of the is-check, null or any non-ProtocolType value does not throw. Those
            // values, and any protocol not listed such as Unknown, fall through to Brushes.Black.
            if (value is ProtocolType)
            {
                switch ((ProtocolType)value)
                {
                    case ProtocolType.HTTP: return SolidBrush_HTTP;
                    case ProtocolType.EmailImap: return SolidBrush_Email_IMAP;
                    case ProtocolType.EmailPop3: return SolidBrush_Email_POP3;
                    case ProtocolType.EmailSmtp: return SolidBrush_Email_SMTP;
                    case ProtocolType.SIP: return SolidBrush_SIP;
                    case ProtocolType.YMSG: return SolidBrush_IM_YMSG;
                    case ProtocolType.XMPP: return SolidBrush_IM_XMPP;
                    case ProtocolType.MSN: return SolidBrush_IM_MSN;
                    case ProtocolType.ICQ: return SolidBrush_IM_ICQ;
                }
            }
            return System.Windows.Media.Brushes.Black;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // No reverse mapping exists; null is returned for every input.
            return null;
        }
    }
}
