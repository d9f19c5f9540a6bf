/*
 * Turns a ProtocolType into the label shown for it, with email and IM protocols grouped under a
 * prefix.
 */
using System;
using System.Windows.Data;
using SylaDor.Entities.Base;
using System.Globalization;

namespace SylaDor.ValueConverters
{
    [ValueConversion(typeof(ProtocolType), typeof(string))]
    public class ProtocolTypeToStringConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The direct cast requires a boxed ProtocolType, so null or another type throws
            // instead of falling back, unlike the brush converter.
            switch ((ProtocolType)value)
            {
                case ProtocolType.HTTP: return "HTTP";
                case ProtocolType.EmailImap: return "Email - IMAP";
                case ProtocolType.EmailPop3: return "Email - POP3";
                case ProtocolType.EmailSmtp: return "Email - SMTP";
                case ProtocolType.YMSG: return "IM - YMSG";
                case ProtocolType.XMPP: return "IM - XMPP";
                case ProtocolType.MSN: return "IM - MSN";
                case ProtocolType.ICQ: return "IM - ICQ";
                case ProtocolType.SIP: return "SIP";
                // Unknown shares the default branch, so any undefined numeric enum value also
                // reads 'Unknown'.
                case ProtocolType.Unknown:
                default: return "Unknown";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
