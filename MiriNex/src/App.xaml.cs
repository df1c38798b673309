using System.Windows;

namespace MiriNex
{
    /// <summary>
    /// Starts the program with its main window.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            new MainWindow().Show();
        }
    }
}
