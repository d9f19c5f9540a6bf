using System.Windows.Controls;

namespace SylaDor.UserControls
{
    /// <summary>
    /// Interaction logic for ConversationPartsPresenter.xaml
    /// </summary>
    public partial class ConversationPartsPresenter : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the control has no behaviour of its own.
        /// </summary>
        public ConversationPartsPresenter()
        {
            this.InitializeComponent();
        }
    }
}
