using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace SylaDor.UserControls
{
    /// <summary>
    /// Interaction logic for MediaGallery.xaml
    /// </summary>
    public partial class MediaGallery : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        public static readonly DependencyProperty ViewTypeProperty = DependencyProperty.Register(
            "ViewType",
            typeof(MediaGalleryViewType),
            typeof(MediaGallery),
            new FrameworkPropertyMetadata(MediaGalleryViewType.GroupedByEvent, OnViewTypeChanged)
        );

        /// <summary>
        /// A fraction in 0..1; IsValidImageSize rejects anything outside, so SetValue throws
        /// ArgumentException instead of storing it.
        /// </summary>
        public static readonly DependencyProperty NormalizedImageSizeProperty = DependencyProperty.Register(
            "NormalizedImageSize",
            typeof(double),
            typeof(MediaGallery),
            new FrameworkPropertyMetadata(0.0, OnNormalizedImageSizeChanged),
            new ValidateValueCallback(IsValidImageSize)
        );

        /// <summary>
        /// Lower bound that RealImageSize interpolates from.
        /// </summary>
        public static readonly DependencyProperty MinImageSizeProperty = DependencyProperty.Register(
            "MinImageSize",
            typeof(double),
            typeof(MediaGallery),
            new FrameworkPropertyMetadata(100.0)
        );

        /// <summary>
        /// Upper bound that RealImageSize interpolates to.
        /// </summary>
        public static readonly DependencyProperty MaxImageSizeProperty = DependencyProperty.Register(
            "MaxImageSize",
            typeof(double),
            typeof(MediaGallery),
            new FrameworkPropertyMetadata(500.0)
        );
        
        public double NormalizedImageSize
        {
            get { return (double)GetValue(NormalizedImageSizeProperty); }
            set 
            {
                SetValue(NormalizedImageSizeProperty, value);
                // RealImageSize is computed, not stored, so bindings on it refresh only through
                // PropertyChanged. Bindings skip this setter, which is why the change callback
                // raises it too.
                OnPropertyChanged("RealImageSize");
            }
        }

        public double MinImageSize
        {
            get { return (double)GetValue(MinImageSizeProperty); }
            set 
            {
                SetValue(MinImageSizeProperty, value);
                OnPropertyChanged("RealImageSize");
            }
        }

        public double MaxImageSize
        {
            get { return (double)GetValue(MaxImageSizeProperty); }
            set 
            {
                SetValue(MaxImageSizeProperty, value);
                OnPropertyChanged("RealImageSize");
            }
        }

        public double RealImageSize
        {
            // Linear interpolation; e.g. Min 100, Max 500 and normalized 0.5 give 100 + 400 * 0.5
            // = 300.
            get { return MinImageSize + (MaxImageSize - MinImageSize) * NormalizedImageSize; }
        }

        public MediaGalleryViewType ViewType
        {
            get { return (MediaGalleryViewType)GetValue(ViewTypeProperty); }
            set { SetValue(ViewTypeProperty, value); }
        }

        /// <summary>
        /// Swaps the presenter style to match the view type. Any other enum value leaves the
        /// current style in place. FindResource throws if the key cannot be resolved.
        /// </summary>
        private static void OnViewTypeChanged(System.Windows.DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            MediaGallery Gallery = source as MediaGallery;
            if (Gallery != null)
            {
                MediaGalleryViewType type = (MediaGalleryViewType)e.NewValue;

                if (type == MediaGalleryViewType.GroupedByEvent)
                {
                    Gallery.presenter.Style = Gallery.FindResource("GroupedByEvent_MediaGalleryStyle") as System.Windows.Style;
                }
                else if (type == MediaGalleryViewType.Gridview)
                {
                    Gallery.presenter.Style = Gallery.FindResource("GridView_MediaGalleryStyle") as System.Windows.Style;
                }
            }
        }
        private static void OnNormalizedImageSizeChanged(System.Windows.DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            MediaGallery Gallery = source as MediaGallery;
            if (Gallery != null)
            {
                // Covers changes made by bindings or SetValue, which never run the CLR setter.
                Gallery.OnPropertyChanged("RealImageSize");
            }
        }

        public static bool IsValidImageSize(object value)
        {
            // The cast cannot fail because the property is registered as double. Both ends, 0 and
            // 1, are accepted.
            double imageSize = (double)value;
            return (imageSize >= 0.0 && imageSize <= 1.0);
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the MediaGallery class.
        /// </summary>
        public MediaGallery()
        {
            this.InitializeComponent();
        }

        private void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
