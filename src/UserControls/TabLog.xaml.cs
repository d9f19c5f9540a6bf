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

        /// <summary>
        /// Gives a chart item the brush of its entry's protocol.
        /// </summary>
        private Style BuildCustomItemStyle(Control item, DataPoint point)
        {
            var style = new Style(item.GetType());
            style.Setters.Add(new Setter(Control.ForegroundProperty, ((ChartEntry)point.DataItem).ProtocolBrush));
            return style;
        }
    }
}
