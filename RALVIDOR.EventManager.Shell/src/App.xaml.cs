using NLog.Extensions.Logging;
using Prism.Ioc;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Permissions;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows;

using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataContext;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataRepository;
using RALVIDOR.Infrastructure;
using System.Windows.Forms;
using Microsoft.Extensions.Logging;
using System.IO;
using System.Drawing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Shell;

namespace RALVIDOR.EventManager.Shell
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application, ISingleInstanceApp
    {
        private static ILogger logger;
        private static EventManagerBootstrapper bootStrapper;

        private const string Unique = "RALVIDOR.EventManager.Shell";

        public App()
        {
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");

            ILoggerFactory loggerFactory = new NLogLoggerFactory();
            logger = loggerFactory.CreateLogger<App>();
        }

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
        protected override void OnStartup(StartupEventArgs e)
        {
            logger.LogInformation("OnStartup");
            base.OnStartup(e);

            // check if the field type is primary before doing anything
            var fieldTypeStr = FieldTypes.Primary;
            using (var dbContext = new SELVIBEXDbSystemContextV1(new SystemDbContextOptionsProvider(new NLogLoggerFactory().CreateLogger<SystemDbContextOptionsProvider>())))
            {
                if (!dbContext.DbExists)
                {
                    dbContext.CreateDb();
                    dbContext.CreateDbTables(false);
                }

                var dbvalue = dbContext.GetSystemConfigValueString(SystemConfigKey.FieldType);
                if (!string.IsNullOrEmpty(dbvalue))
                {
                    fieldTypeStr = (FieldTypes)Enum.Parse(typeof(FieldTypes), dbvalue);
                }
            }

            // if the field is a secondary, check the ping of the primary fields static network address
            if (fieldTypeStr != FieldTypes.Primary)
            {
                logger.LogInformation("Field is not primary!");
                var myPing = new Ping();
                var primaryReply = myPing.Send("192.168.100.10"); // primary  fields IP
                while (primaryReply.Status != IPStatus.Success)
                {
                    var result = System.Windows.MessageBox.Show("This server is configured as a secondary or practice field, but is unable to ping the primary field IP address (192.168.100.10).\nPress Yes to retry the ping or No to reset the field to primary", "Field Type Check", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.Yes)
                    {
                        primaryReply = myPing.Send("192.168.100.10"); // primary  fields IP
                    }
                    else // No - user is ready to let us clear out the field setting and set as primary
                    {
                        using var dbContext = new SELVIBEXDbSystemContextV1(new SystemDbContextOptionsProvider(new NLogLoggerFactory().CreateLogger<SystemDbContextOptionsProvider>()));
                        dbContext.SetSystemConfigValueString(SystemConfigKey.FieldType, FieldTypes.Primary.ToString());
                        dbContext.SaveChanges();
                        break;
                    }
                }
            }


            // show loading image
            var splash = new Form();

            var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("RALVIDOR.EventManager.Shell.StartupImage.png");
            var image = Image.FromStream(stream);
            splash.BackgroundImage = image;
            splash.StartPosition = FormStartPosition.CenterScreen;
            splash.FormBorderStyle = FormBorderStyle.None;
            splash.Width = 600;
            splash.Height = 350;
            splash.AutoSize = true;
            splash.ShowInTaskbar = false;
            splash.Text = "RALVIDOR Starting...";
            splash.TopMost = true;
            splash.Show();


            // check if admin
            logger.LogInformation($"CheckingOperatorAdminStatus");
            if (!new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
            {
                // we are not admin, exit
                logger.LogInformation("OperatorIsNotAdmin!");
                System.Windows.MessageBox.Show(
                    $"RALVIDOR requires administrative privileges in order to function properly. Please re-launch RALVIDOR as an administrator to continue.\n\nThe currently logged in user, ({WindowsIdentity.GetCurrent().Name}), is not a privileged user.\n");
                Environment.Exit(1);
            }

#if !DEBUG
            // check if the windows services are running
            logger.LogInformation($"CheckingRALVIDORWindowsServicesStatus");
            int maxTimeoutMilliseconds = 30000; // timeout for waiting on the service to start
            var timeoutSeconds = System.TimeSpan.FromMilliseconds(maxTimeoutMilliseconds);
            var serviceNameList = RALVIDORStaticValues.RALVIDORServiceNames();

            // if testButNotSet is true, the expected running status is not the current running status, and we don't
            // wish to alert the user. This state means that we want to test if the service would start if needed, but
            // we should not force it if it is not set to startup
            var testButNotSet = false;
            testButNotSet = true;

            foreach (var serviceName in serviceNameList)
            {
                try
                {
                    if (!testButNotSet || (testButNotSet && serviceName.Item2))
                    {

                        var serviceControl = new ServiceController(serviceName.Item1);
                        if (serviceControl.Status != ServiceControllerStatus.Running)
                        {
                            logger.LogInformation($"Attempting Service Start: {serviceName}");
                            serviceControl.Start();
                            serviceControl.WaitForStatus(ServiceControllerStatus.Running, timeoutSeconds);

                            // refresh to ensure we have an accurate picture of what is going on
                            serviceControl.Refresh();

                            // if the service is still not running, exit
                            if (serviceControl.Status != ServiceControllerStatus.Running)
                            {
                                System.Windows.MessageBox.Show($"RALVIDOR requires its Windows services to be running, and was unable to start {serviceName} automatically. Please start {serviceName} manually before opening RALVIDOR.");
                                Environment.Exit(1);
                            }
                            logger.LogInformation("Service Started");
                        }
                    }

                }

                // if we encounter an exception when trying to start the service, show the service name in the message
                // box, exit
                catch
                {
                    System.Windows.MessageBox.Show("RALVIDOR requires its Windows services to be running, and was unable to start them automatically. " +
                       $"Please start them manually before opening RALVIDOR. Please start the following services: \n\n{serviceName}");
                    Environment.Exit(1);
                }
            }
#endif

            // check if the IISExpress Istance is running estions the reverse proxy controller uses
            if (IISExpressHelper.UsingIISExpress && !IISExpressHelper.IsRunning())
            {
                IISExpressHelper.Launch();
            }

            AppDomain.CurrentDomain.SetData("DOWNLOADDIR", System.IO.Path.Combine(Environment.ExpandEnvironmentVariables("%PROGRAMDATA%"), @"SELVIBEX\RALVIDOROffSeasonExe\download"));

            AppDomain.CurrentDomain.UnhandledException += DoHandleException;

            // larger screen size warning for lower res monitors

            // ecent changes to the team station access that present more stations than the screen real estate afford
            //   necesistate hiding the team number for screens of a certain resolution

#if !DEBUG

            if (System.Windows.SystemParameters.VirtualScreenWidth < 1280)
            {
                System.Windows.MessageBox.Show($"Warning! Your detected screen size (width) was {System.Windows.SystemParameters.VirtualScreenWidth} pixels, which is under the minimum required " +
                    $"to operate all components of the software. Please be advised that some items may not fit on your screen, or may be otherwise unavailable (such as team number entry fields). Please use a larger monitor for full functionality.", "Width Warning",
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            }
#endif

            try
            {
                bootStrapper = new EventManagerBootstrapper();
                bootStrapper.Run();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }



            ShutdownMode = ShutdownMode.OnMainWindowClose;

            Exit += App_Exit;

            splash.Close();
            stream?.Close();


            // show the safety statement that the user must acknowledge to use the software
            //   containing all parts of RALVIDOR with the modules that they might need
            if (System.Windows.MessageBox.Show("Robots can be dangerous. By using the Field Management System Software, you understand that in addition to the safety mechanisms built into the software, you, the operator, play a critical part in making sure that the environment around you is safe before enabling robots. You should only enable robots (use the \"Match Start\" button) when the robots are in a contained area and segregated from humans, who may be injured due to the robot's motion. \n\n\n If you understand, press the OK button to continue loading the software. If you wish to abort and exit, select Cancel.\n", "ROBOTS ARE DANGEROUS", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.Cancel)
            {
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// Event handler for unhandeled axception
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void DoHandleException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleException(e.ExceptionObject as Exception);
        }

        /// <summary>
        /// Handles the exception beginning logic
        /// </summary>
        /// <param name="ex"></param>
        private static void HandleException(Exception ex)
        {
            try
            {
                if(ex is null)
                {
                    return;
                }

                logger.LogError("Unhandled Exception", ex);
                var error = "An unhandled exception occurred, and RALVIDOR needs to terminate. If the problem persists, please contact SELVIBEX Engineering. \n\n Error: " + ex.Message + "\n Source: " + ex.Source + "\n Target: " + ex.TargetSite;
                error += "\n\nWould you like to save a copy of the full exception before exiting?";
                
                if (System.Windows.MessageBox.Show(error, "RALVIDOR Error", MessageBoxButton.YesNo, MessageBoxImage.Error, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    var saveDialog = new SaveFileDialog();
                    saveDialog.Title = "Save Exception Details";
                    saveDialog.Filter = "RALVIDOR Error File (*.FMSerror)|*.FMSerror";

                    saveDialog.FileName = "RALVIDOR_Exception_" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + ".error";

                    if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) { return; }
                    try
                    {
                        StreamWriter writer = new StreamWriter(saveDialog.FileName);
                        writer.WriteLine($"Please send this error log to SELVIBEX Engineering to assist with troubleshooting.\n\nUNHANDLED EXCEPTION - {DateTime.Now.ToShortDateString()} at {DateTime.Now.ToShortTimeString()} in {TimeZone.CurrentTimeZone.StandardName.ToString()} Zone on {Environment.MachineName}\nError: {ex.Message}\nSource: {ex.Source}\nTarget: {ex.TargetSite}\nStack: {ex.StackTrace}");
                        writer.Close();
                    }
                    catch (Exception)
                    {
                        // already in the process of ending, no need to capture additional exception details
                    }
                }
                Environment.Exit(1);
            }
            catch
            {
                // nothing to be done - already crashed.
            }
            Environment.Exit(1);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            logger.LogInformation("Exit");
            base.OnExit(e);
        }


        private void App_Exit(object sender, ExitEventArgs e)
        {
            bootStrapper.Dispose();
        }

        [STAThread]
        public static void Main()
        {
            if (SingleInstance<App>.InitializeAsFirstInstance(Unique))
            {
                var application = new App();
                application.InitializeComponent();
                application.Run();

                // Allow single instance code to perform cleanup operations
                SingleInstance<App>.Cleanup();
            }
        }

        /// <summary>
        /// Handles signals from other execution of IOC attempts to communicate to an existing instance
        /// Returning true also launches the environment;
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
            //  Launch the environment, not needed if we are still in our shell loader
            return true;
        }
    }
}
