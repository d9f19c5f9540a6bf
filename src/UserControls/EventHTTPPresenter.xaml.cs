using System.Windows;
using System.Windows.Controls;
using SylaDor.Entities.Base;

namespace SylaDor.UserControls
{
    /// <summary>
    /// Interaction logic for EventHTTPPresenter.xaml
    /// </summary>
    public partial class EventHTTPPresenter : UserControl
    {
        public static readonly DependencyProperty EventProperty =
            DependencyProperty.Register(
                "Event",
                typeof(Entities.Http.EventHttp),
                typeof(EventHTTPPresenter),
                new FrameworkPropertyMetadata(
                    null,
                    OnEventChanged)
                );

        public Entities.Http.EventHttp Event
        {
            get { return (Entities.Http.EventHttp)GetValue(EventProperty); }
            set { SetValue(EventProperty, value); }
        }

        public EventHTTPPresenter()
        {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// A null event changes nothing here, so the previous views and DataContext stay as they
        /// were.
        /// </summary>
        private static void OnEventChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            EventHTTPPresenter httpEventPresenter = source as EventHTTPPresenter;
            if (httpEventPresenter != null)
            {
                if (e.NewValue != null)
                {
                    // States other than Valid and Malformed leave both views as they were.
                    Event evt = e.NewValue as Event;
                    if (evt.State == EventState.Valid)
                    {
                        httpEventPresenter.validView.Visibility = Visibility.Visible;
                        httpEventPresenter.malformedView.Visibility = Visibility.Collapsed;
                    }
                    else if (evt.State == EventState.Malformed)
                    {
                        httpEventPresenter.validView.Visibility = Visibility.Collapsed;
                        httpEventPresenter.malformedView.Visibility = Visibility.Visible;
                    }

                    // The event itself becomes the DataContext, so both views bind to its members.
                    httpEventPresenter.DataContext = e.NewValue;
                }
            }
        }
    }
}
