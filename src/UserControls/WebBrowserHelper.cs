using System.Windows;
using System.Windows.Controls;

namespace SylaDor.UserControls
{
    /// <summary>
    /// Attached property Html: a WebBrowser shows the HTML string it is given.
    /// </summary>
    public static class WebBrowserHelper
    {
        public static readonly DependencyProperty HtmlProperty =
            DependencyProperty.RegisterAttached(
                "Html",
                typeof(string),
                typeof(WebBrowserHelper),
                new FrameworkPropertyMetadata(null, OnHtmlChanged)
                );

        public static string GetHtml(WebBrowser browser)
        {
            return (string)browser.GetValue(HtmlProperty);
        }

        public static void SetHtml(WebBrowser browser, string value)
        {
            browser.SetValue(HtmlProperty, value);
        }

        private static void OnHtmlChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            WebBrowser browser = source as WebBrowser;
            // NavigateToString takes no null, so a valid event's missing content leaves the page as it was.
            if (browser != null && e.NewValue != null)
            {
                browser.NavigateToString((string)e.NewValue);
            }
        }
    }
}
