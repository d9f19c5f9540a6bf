using System.Windows;
using System.Windows.Controls;

namespace SylaDor.UserControls
{
    /// <summary>
    /// Interaction logic for GalleryControls.xaml
    /// </summary>
    public partial class GalleryControls : UserControl
    {
        /// <summary>
        /// Holds the slider position as a fraction of the slider maximum, so other elements can
        /// bind to a 0..1 value.
        /// </summary>
        public static readonly DependencyProperty ImageSizeProperty =
            DependencyProperty.Register(
                "ImageSize",
                typeof(double),
                typeof(GalleryControls),
                new FrameworkPropertyMetadata(0.0, OnImageSizeChanged)
                );

        /// <summary>
        /// Read-only wrapper: the value changes only through SetValue in the slider handler.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public double ImageSize
        {
            get
            {
                return (double)this.GetValue(ImageSizeProperty);
            }
        }


        /// <summary>
        /// Has no CLR setter, so it keeps GroupedByEvent unless a binding or SetValue changes it.
        /// </summary>
        public static readonly DependencyProperty ViewTypeProperty =
            DependencyProperty.Register(
                "ViewType",
                typeof(MediaGalleryViewType),
                typeof(GalleryControls),
                    new FrameworkPropertyMetadata(MediaGalleryViewType.GroupedByEvent)
        );

        [System.ComponentModel.Browsable(false)]
        public MediaGalleryViewType ViewType
        {
            get
            {
                return (MediaGalleryViewType)this.GetValue(GalleryControls.ViewTypeProperty);
            }
        }

        /// <summary>
        /// Initializes a new instance of the GalleryControls class.
        /// </summary>
        public GalleryControls()
        {
            this.InitializeComponent();
        }

        private static void OnImageSizeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
        }

        private void viewTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var content = (ViewTypeComboBoxContent)this.viewTypeComboBox.SelectedItem;
            this.SetValue(GalleryControls.ViewTypeProperty, content.Type);
        }

        private void sliderImageSize_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The result lies in 0..1 only while the slider Minimum is 0 and Maximum is positive;
            // e.g. 250 of a 500 maximum gives 0.5.
            double value = e.NewValue / this.sliderImageSize.Maximum;
            this.SetValue(GalleryControls.ImageSizeProperty, value);
        }
    }
}
