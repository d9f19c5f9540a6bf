using System.Windows;
using System.Windows.Controls;
using SylaDor.Entities.Base;
using SylaDor.Entities.Http;
using SylaDor.Entities.IM;

namespace SylaDor.UserControls
{
    /// <summary>
    /// Interaction logic for IMsPresenter.xaml
    /// </summary>
    public partial class IMsPresenter : UserControl
    {
        public static readonly DependencyProperty EventProperty =
            DependencyProperty.Register(
                "Event",
                typeof(EventIM),
                typeof(IMsPresenter),
                new FrameworkPropertyMetadata(
                    null,
                    OnEventChanged)
                );

        public EventIM Event
        {
            get { return (EventIM)GetValue(EventProperty); }
            set { SetValue(EventProperty, value); }
        }

        public IMsPresenter()
        {
            this.InitializeComponent();

            // Starts in the placeholder state until an event is assigned.
            this.noEventLoadedGrid.Visibility = Visibility.Visible;
            // Hidden still reserves layout space, unlike the Collapsed used when the event is
            // cleared.
            this.eventInfoGrid.Visibility = Visibility.Hidden;
        }

        private static void OnEventChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            IMsPresenter IMsEventPresenter = source as IMsPresenter;
            if (IMsEventPresenter != null)
            {
                if (e.NewValue != null)
                {
                    Event evt = e.NewValue as Event;
                    // States other than Valid and Malformed keep whichever view was shown before.
                    if (evt.State == EventState.Valid)
                    {
                        IMsEventPresenter.validView.Visibility = Visibility.Visible;
                        IMsEventPresenter.malformedView.Visibility = Visibility.Collapsed;
                    }
                    else if (evt.State == EventState.Malformed)
                    {
                        IMsEventPresenter.validView.Visibility = Visibility.Collapsed;
                        IMsEventPresenter.malformedView.Visibility = Visibility.Visible;
                    }
                    // The placeholder is replaced only once a non-null event arrives.
                    IMsEventPresenter.noEventLoadedGrid.Visibility = Visibility.Collapsed;
                    IMsEventPresenter.eventInfoGrid.Visibility = Visibility.Visible;

                    IMsEventPresenter.DataContext = e.NewValue;
                }
                else
                {
                    // Clearing the event shows the placeholder again but leaves DataContext on the
                    // previous event.
                    IMsEventPresenter.noEventLoadedGrid.Visibility = Visibility.Visible;
                    IMsEventPresenter.eventInfoGrid.Visibility = Visibility.Collapsed;
                }
            }
        }
    }
}
