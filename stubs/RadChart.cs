// Stand-in for Telerik's RadChart, which no package registry serves. It draws no chart: it lists
// its items, and styles each item's container through CreateItemStyleDelegate, which is all that
// SylaDor's log tab asks of the chart.
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Charting;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Lists its items, each in a ContentControl styled by CreateItemStyleDelegate.
    /// </summary>
    public class RadChart : ItemsControl
    {
        /// <summary>
        /// Gives the style of an item's container from the container and the item's data point.
        /// </summary>
        public Func<Control, DataPoint, Style> CreateItemStyleDelegate { get; set; }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ContentControl();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is ContentControl;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (this.CreateItemStyleDelegate != null)
            {
                var container = (Control)element;
                container.Style = this.CreateItemStyleDelegate(container, new DataPoint() { DataItem = item });
            }
        }
    }
}

namespace Telerik.Windows.Controls.Charting
{
    /// <summary>
    /// One point of the chart; DataItem is the item it shows.
    /// </summary>
    public class DataPoint
    {
        public object DataItem { get; set; }
    }
}
