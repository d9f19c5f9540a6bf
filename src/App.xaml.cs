using System.Windows;

namespace SylaDor
{
    /// <summary>
    /// Interaction logic for App.xaml; the application starts MainWindow.
    /// </summary>
    public partial class App : Application
    {
    }
}
