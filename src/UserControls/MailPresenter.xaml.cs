using System.Windows;
using System.Windows.Controls;
using SylaDor.Entities.Base;
using SylaDor.Entities.Email;
using SylaDor.Entities.Http;

namespace SylaDor.UserControls
{
    public partial class MailPresenter : UserControl
    {
        public static readonly DependencyProperty EventProperty = 
            DependencyProperty.Register(
                "Event",
                typeof(EventEmail),
                typeof(MailPresenter),
                new FrameworkPropertyMetadata(
                    null,
                    OnEventChanged)
                );
        
        public EventEmail Event
        {
            get { return (EventEmail)GetValue(EventProperty); }
            set { SetValue(EventProperty, value); }
        }

        public MailPresenter()
        {
            this.InitializeComponent();

            // Starts in the placeholder state until an event is assigned.
            this.noEventLoadedGrid.Visibility = Visibility.Visible;
            this.eventInfoGrid.Visibility = Visibility.Hidden;
        }

        private static void OnEventChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            MailPresenter mailPresenter = source as MailPresenter;
            if(mailPresenter != null)
            {
                if(e.NewValue != null)
                {
                    Event evt = e.NewValue as Event;
                    // States other than Valid and Malformed keep whichever view was shown before.
                    if (evt.State == EventState.Valid)
                    {
                        mailPresenter.validView.Visibility = Visibility.Visible;
                        mailPresenter.malformedView.Visibility = Visibility.Collapsed;
                    }
                    else if (evt.State == EventState.Malformed)
                    {
                        mailPresenter.validView.Visibility = Visibility.Collapsed;
                        mailPresenter.malformedView.Visibility = Visibility.Visible;
                    }
                    // Hidden rather than Collapsed, so the placeholder keeps its layout space.
                    mailPresenter.noEventLoadedGrid.Visibility = Visibility.Hidden;
                    mailPresenter.eventInfoGrid.Visibility = Visibility.Visible;

                    mailPresenter.DataContext = e.NewValue;
                }
                else
                {
                    // Clearing the event shows the placeholder again but leaves DataContext on the
                    // previous event.
                    mailPresenter.noEventLoadedGrid.Visibility = Visibility.Visible;
                    mailPresenter.eventInfoGrid.Visibility = Visibility.Hidden;
                }
            }
        }
    }
}
