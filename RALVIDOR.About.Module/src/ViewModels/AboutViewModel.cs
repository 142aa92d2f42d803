/*
 * Supplies the About view's bindings: the build's file version, fixed PLC texts, the embedded RTF
 * license and software update download progress. The constructor reads the executing assembly's
 * file version and reuses the controller's CheckForUpdatesCommand. It also subscribes to the hub's
 * AzureBlobEventStatusChanged message. Each message is queued onto the WPF dispatcher before
 * properties change. Only SoftwareUpdate events update the progress text and the size, and the
 * size is formatted into a readable string that raises change notifications.
 */
using Autofac;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Input;


namespace RALVIDOR.About.Module.ViewModels
{
   public class AboutViewModel : BindableBase, IDisposable
   {
      #region Member Variables

      private Assembly ralvidorAssembly = null;
      private string ralvidorBuild = null;
      private string plcVersion = null;
      private string plcProgram = null;
      private string downloadProgressText = null;
      private string downloadFullFileSizeDisplay = null;
      private bool downloadStatsVisible = false;

      private IEventManagerShellController controller = null;
      private IInfrastructureHubClient hubClient = null;

      private ILifetimeScope parentScope = null;
      private ILogger logger = null;

      #endregion

      public AboutViewModel(IEventManagerShellController controllerParam, IInfrastructureHubClient hubClientParam, ILifetimeScope parentScopeParam, ILogger<AboutViewModel> loggerParam)
      {
         this.controller = controllerParam;

         this.hubClient = hubClientParam;

         this.plcVersion = string.Empty;

         this.plcProgram = "Not Applicable";

         this.parentScope = parentScopeParam;

         this.logger = loggerParam;

         this.ralvidorAssembly = Assembly.GetExecutingAssembly();

         // The version shown comes from the file's version resource (FileVersion), not from the
         // assembly version attribute.
         var fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(this.ralvidorAssembly.Location);

         this.ralvidorBuild = fileVersionInfo.FileVersion;

         this.CheckForUpdatesCommand = this.controller.CheckForUpdatesCommand;

         // The handler is queued on the application's dispatcher so that bound properties change
         // on the UI thread that owns the bindings.
         this.hubClient.Hub.On<AzureBlobEventStatus>("AzureBlobEventStatusChanged", (data) =>
         {
            System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
            {
               this.onAzureBlobEventStatusChanged(data);
            });
         });

         this.LaunchLanriVexCommand = new DelegateCommand<string>(this.OnLaunchLanriVex);
      }

      private void onAzureBlobEventStatusChanged(AzureBlobEventStatus param)
      {
         if (AzureBlobEventTypes.SoftwareUpdate == param.EventType)
         {
            this.DownloadProgressText = param.EventProgress; 
            // Setting the raw byte count formats it and assigns DownloadFullFileSizeDisplay.
            this.DownloadFullFileSizeRaw = param.EventSizeBytes;
         }
      }

      public string DownloadProgressText
      {
         get
         {
            return downloadProgressText;
         }
         set
         {
            this.SetProperty(ref downloadProgressText, value);
         }
      }

      public string DownloadFullFileSizeDisplay
      {
         get
         {
            return this.downloadFullFileSizeDisplay;
         }
         set
         {
            this.SetProperty(ref downloadFullFileSizeDisplay, value);

            if (!string.IsNullOrEmpty(value))
            {
               DownloadStatsVisible = true;
            }
            else
            {
               DownloadStatsVisible = true;
            }
         }
      }

      /// <summary>
      /// Write-only: stores no value of its own and only feeds DownloadFullFileSizeDisplay.
      /// </summary>
      public long DownloadFullFileSizeRaw
      {
         set
         {
            string[] sizeSuffixes = { "B", "KB", "MB", "GB", "TB" };

            int i = 0;

            double size = value;

            // Divides by 1024 until the size is below 1024 or the TB suffix is reached. For
            // example, 5,242,880 becomes 5120 and then 5, giving "5 MB", and 1536 gives "1.5 KB".
            // Negative or small values stay in B.
            while (size >= 1024 && i < sizeSuffixes.Length - 1)
            {
               i++;

               size /= 1024;
            }

            // The 0.## format keeps at most two decimals, so 1,000,000 bytes (976.5625 KB) shows
            // as "976.56 KB".
            this.DownloadFullFileSizeDisplay = string.Format("{0:0.##} {1}", size, sizeSuffixes[i]);
         }
      }

      public bool DownloadStatsVisible
      {
         get
         {
            return downloadStatsVisible;
         }
         set
         {
            this.SetProperty(ref downloadStatsVisible, value);
         }
      }

      #region Cleanup

      public void Dispose()
      {
         Dispose(true);

         GC.SuppressFinalize(this);
      }

      ~AboutViewModel()
      {
         Dispose(false);
      }

      /// <summary>
      /// Holds nothing to release, so Dispose and the finalizer both do no work.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
      }

      #endregion

      public ICommand LaunchLanriVexCommand { get; private set; }

      private void OnLaunchLanriVex(string param)
      {
         // Starts a process from the string the view passes as the command parameter.
         System.Diagnostics.Process.Start(param);
      }

      public ICommand CheckForUpdatesCommand { get; private set; }

      public string VersionNumber
      {
         get { return this.ralvidorBuild; }
      }

      public string VersionNumber_PLC
      {
         get { return this.plcVersion; }
      }

      public string ProgramName_PLC
      {
         get { return this.plcProgram; }
      }

      public string OffSeasonVersionText
      {
         get { return "(Off-Season)"; }
      }

      public string LicenseText
      {
         get
         {
            string licenseText = string.Empty;

            // The resource is read again on every get. The result is raw RTF markup, which the
            // view parses into its rich text box.
            using (Stream stream = this.ralvidorAssembly.GetManifestResourceStream("RALVIDOR.About.Module.RALVIDORLicense.rtf"))
            {
               using (StreamReader reader = new StreamReader(stream))
               {
                  licenseText = reader.ReadToEnd();
               }
            }

            return licenseText;
         }
      }
   }
}
