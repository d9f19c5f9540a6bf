namespace SylaDor.UserControls
{
    /// <summary>
    /// Interaction logic for MalformedDataPresenter.xaml
    /// </summary>
    public partial class MalformedDataPresenter
    {
        /// <summary>
        /// Initializes a new instance of the MalformedDataPresenter class.
        /// </summary>
        public MalformedDataPresenter()
        {
            // Only loads the XAML; this class adds no behaviour.
            this.InitializeComponent();
        }
    }
}
