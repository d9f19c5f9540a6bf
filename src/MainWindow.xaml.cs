using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Win32;

namespace SylaDor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml; its DataContext is the application's view model.
    /// </summary>
    public partial class MainWindow : Window
    {
        private OverseerApplicationViewModel ViewModel
        {
            get { return (OverseerApplicationViewModel)this.DataContext; }
        }

        public MainWindow()
        {
            this.InitializeComponent();
        }

        private void OpenExport_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog() { Filter = "XML exports (*.xml)|*.xml|All files (*.*)|*.*", Multiselect = true };
            if (dialog.ShowDialog(this) == true)
            {
                this.ViewModel.LoadFiles(dialog.FileNames);
            }
        }

        private void NewPerson_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.NewPerson();
        }

        private void OpenPerson_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog() { Filter = "Persons (*.xml)|*.xml" };
            if (dialog.ShowDialog(this) == true)
            {
                this.ViewModel.OpenPerson(dialog.FileName);
            }
        }

        private void SavePerson_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog() { Filter = "Persons (*.xml)|*.xml" };
            if (dialog.ShowDialog(this) == true)
            {
                this.ViewModel.SavePerson(dialog.FileName);
            }
        }

        /// <summary>
        /// The timeline's player steps through the list of the selected tab: its Tag holds the
        /// list's events, and tabs without one have no active view.
        /// </summary>
        private void Tabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from the lists inside the tabs as well.
            if (e.OriginalSource != this.tabs)
            {
                return;
            }

            var tag = ((TabItem)this.tabs.SelectedItem).Tag;
            this.ViewModel.ActiveView = tag == null ? null : CollectionViewSource.GetDefaultView(tag);
        }
    }
}
