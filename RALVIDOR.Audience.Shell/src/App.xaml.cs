using System.Windows;
using System.Windows.Forms;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;

namespace RALVIDOR.Audience.Shell
{
    /// <summary>
    /// Interaction logic for App.xaml: shows the splash form, whose "statusText" label the bootstrapper
    /// and the shell controller update, while AudienceBootstrapper connects and builds the display.
    /// </summary>
    public partial class App : System.Windows.Application
    {
        private static ILogger logger;
        private AudienceBootstrapper bootStrapper;

        internal Form splashScreen;

        public App()
        {
            logger = new NLogLoggerFactory().CreateLogger<App>();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            logger.LogInformation("OnStartup");
            base.OnStartup(e);

            splashScreen = new Form
            {
                StartPosition = FormStartPosition.CenterScreen,
                FormBorderStyle = FormBorderStyle.None,
                Width = 400,
                Height = 120,
                ShowInTaskbar = false,
                TopMost = true,
                Text = "Audience Display Starting..."
            };
            splashScreen.Controls.Add(new Label { Name = "statusText", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Text = "Audience Display Starting..." });
            splashScreen.Show();

            bootStrapper = new AudienceBootstrapper();
            bootStrapper.Run();

            Exit += (sender, args) => bootStrapper.Dispose();
            splashScreen.Close();
        }
    }
}
