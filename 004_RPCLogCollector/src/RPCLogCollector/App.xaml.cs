using System.Windows;

namespace RPCLogCollector
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static ResourceDictionary Lang;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Filled before MainWindow's constructor reads it.
            Lang = this.Resources;
            new MainWindow().Show();
        }
    }
}
