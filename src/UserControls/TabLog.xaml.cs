using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Charting;

namespace SylaDor.UserControls
{
    /// <summary>
    /// Interaction logic for TabLog.xaml
    /// </summary>
    public partial class TabLog : UserControl
    {
        public TabLog()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, which creates logPieChart; the chart then calls
            // this to style each item.
            logPieChart.CreateItemStyleDelegate = this.BuildCustomItemStyle;
        }
    }
}
