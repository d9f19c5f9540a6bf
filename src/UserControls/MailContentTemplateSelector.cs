using System;
using System.Windows;
using System.Windows.Controls;
using SylaDor.Entities.Email;

namespace SylaDor.UserControls
{
    /// <summary>
    /// Chooses a mail body template from its MIME content type, falling back to plain text.
    /// </summary>
    public class MailContentTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            EmailBody body = item as EmailBody;

            if (body != null)
            {
                // string.Equals is ordinal and case-sensitive, so "Text/HTML" or "text/html;
                // charset=utf-8" fall through to plain text. A null ContentType throws
                // NullReferenceException.
                if (body.ContentType.Equals(textPlainMIMEString))
                {
                    return this.PlainTextTemplate;
                }
                else if (body.ContentType.Equals(HTMLMIMEString))
                {
                    return this.HTMLTemplate;
                }
                else
                {
                    return this.PlainTextTemplate;
                }
            }
            else
            {
                // Items that are not EmailBody, including null, are shown as plain text.
                return this.PlainTextTemplate;
            }
        }

        private readonly string textPlainMIMEString = "text/plain";
        private readonly string HTMLMIMEString = "text/html";

        public DataTemplate PlainTextTemplate { get; set; }
        public DataTemplate HTMLTemplate { get; set; }
    }
}
