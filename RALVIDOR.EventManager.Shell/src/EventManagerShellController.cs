using RALVIDOR.About.Module.Interfaces;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.EventWizard.Module.Interfaces;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Enums;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.Infrastructure;
using RALVIDOR.Infrastructure.Views;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Auth;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Core.Util;
using Prism.Commands;
using Prism.Regions;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;


namespace RALVIDOR.EventManager.Shell
{
  /// <summary>
  /// Coordinates which module controller is open and keeps the status bar in step with PLC and
  /// match status messages from the hubs.
  /// </summary>
  internal class EventManagerShellController: IEventManagerShellController
  {
    private readonly IMessageBoxService messageBoxService;
    private readonly IAboutController aboutController;
    private readonly IEventWizardController eventWizardController;
    private readonly IMatchController matchController;
    private readonly IMatchReviewController matchReviewController;
    private readonly Reports.Module.Interfaces.IReportMenuController reportController;
    private readonly Settings.Module.Interfaces.ISettingsController settingsController;
    private readonly IFieldTestController fieldTestController;
    private Func<FieldTypes, Uri, ISystemBaseDataService> systemService;
    private Func<FieldTypes, Uri, IMatchDataService> eventService;
    private Uri primaryFieldUri;
    private readonly ISettingsDataService settingsService;
    private readonly IInfrastructureHubClient hubClient;
    private readonly IGameSpecificHubClient gameSpecificHubClient;
    private readonly IRegionManager regionManager;
    private readonly ILogger logger;
    private IController currentController;
    /// <summary>
    /// These hold the last value seen for each PLC bit. They start false and change only when a
    /// status message marks that bit as changed. Each combined status is built from these cached
    /// values, not from a single message.
    /// </summary>
    private bool ref_comm_bs;
    private bool ref_comm_bf;
    private bool ref_comm_rf;
    private bool ref_comm_rs;
    private bool ref_comm_hr; // hopper
    private bool redSCC;
    private bool blueSCC;
    private bool powerPortBlue; // 2022: blue hub (OppHub1)
    private bool powerPortRed; // 2022: red hub (OppHub2)
    private bool shieldGenerator; // 2022: hub auto cycle controller (Acc)
    private bool controlPanelLinkIO; // 2022: hub exit link I/O
    private ShellViewModel shellViewModel;
    private DelegateCommand openWizard;
    private DelegateCommand openMatchPlay;
    private DelegateCommand openMatchTest;
    private DelegateCommand openMatchReview;
    private DelegateCommand openFieldTest;
    private DelegateCommand openReportMenu;
    private DelegateCommand openSettings;
    private DelegateCommand openAbout;


    /// <summary>
    ///   Gets or sets the state of the match.
    /// </summary>
    /// <value>
    ///   The state of the match.
    /// </value>
    private bool MatchIdle { get; set; }

    /// <summary>
    ///   Gets or sets a value indicating whether [reports available].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [reports available]; otherwise, <c>false</c>.
    /// </value>
    private bool ReportsAvailable { get; set; }

    /// <summary>
    ///   Gets or sets a value indicating whether [match play available].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [match play available]; otherwise, <c>false</c>.
    /// </value>
    private bool MatchPlayAvailable { get; set; }

    /// <summary>
    ///   Gets or sets a value indicating whether [match test available].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [match test available]; otherwise, <c>false</c>.
    /// </value>
    private bool MatchTestAvailable { get; set; }


    /// <summary>
    ///   Initializes a new instance of the <see cref="EventManagerShellController" /> class.
    /// </summary>
    /// <param name="messageBoxServiceParam">The message box service parameter.</param>
    /// <param name="aboutControllerParam">The about controller parameter.</param>
    /// <param name="eventWizardControllerParam">The wizard controller parameter.</param>
    /// <param name="matchControllerParam">The match controller.</param>
    /// <param name="matchReviewControllerParam">The match review controller.</param>
    /// <param name="reportMenuControllerParam">The report menu controller parameter.</param>
    /// <param name="settingsControllerParam">The settings controller parameter.</param>
    /// <param name="fieldTestControllerParam">The field test controller parameter.</param>
    /// <param name="settingsServiceParam">The settings service.</param>
    /// <param name="systemServiceParam">The system service parameter.</param>
    /// <param name="eventServiceParam">The event service parameter</param>
    /// <param name="hubClientParam">The hub client parameter.</param>
    /// <param name="regionManagerParam">The region manager parameter.</param>
    /// <param name="loggerParam">The logger parameter.</param>
    public EventManagerShellController(IMessageBoxService messageBoxServiceParam,
                                       IAboutController aboutControllerParam,
                                       IEventWizardController eventWizardControllerParam, 
                                       IMatchController matchControllerParam,
                                       IMatchReviewController matchReviewControllerParam,
                                       Reports.Module.Interfaces.IReportMenuController reportMenuControllerParam,
                                       Settings.Module.Interfaces.ISettingsController settingsControllerParam,
                                       IFieldTestController fieldTestControllerParam,
                                       ISettingsWithNotifyDataService settingsServiceParam,
                                       Func<FieldTypes, Uri, ISystemBaseDataService> systemServiceParam,
                                       Func<FieldTypes, Uri, IMatchDataService> eventServiceParam,
                                       IInfrastructureHubClient hubClientParam,
                                       IGameSpecificHubClient gameSpecificHubClientParam,
                                       IRegionManager regionManagerParam,
                                       ILogger<EventManagerShellController> loggerParam)
    {
      messageBoxService = messageBoxServiceParam;
      aboutController = aboutControllerParam;
      eventWizardController = eventWizardControllerParam;
      matchController = matchControllerParam;
      matchReviewController = matchReviewControllerParam;
      reportController = reportMenuControllerParam;
      settingsController = settingsControllerParam;
      fieldTestController = fieldTestControllerParam;
      settingsService = settingsServiceParam;
      systemService = systemServiceParam;
      eventService = eventServiceParam;
      hubClient = hubClientParam;
      gameSpecificHubClient = gameSpecificHubClientParam;
      regionManager = regionManagerParam;
      logger = loggerParam;
      // The URI is built once with an http scheme. A later change to PrimaryFieldConnectionString
      // does not affect this instance.
      primaryFieldUri = new Uri($"http://{settingsService.PrimaryFieldConnectionString}");

      //Set-up Init
      MatchIdle = true;
      // All four flags start true, so the commands are enabled until the first match status
      // message says otherwise.
      ReportsAvailable = true;
      MatchPlayAvailable = true;
      MatchTestAvailable = true;

      // Delegate Commands
      openAbout = new DelegateCommand(OnOpenAbout, CanOpenAbout);
      openFieldTest = new DelegateCommand(OnOpenFieldTest, CanOpenFieldTest);
      openMatchPlay = new DelegateCommand(OnOpenMatchPlay, CanOpenMatchPlay);
      openMatchReview = new DelegateCommand(OnOpenMatchReview, CanOpenMatchReview);
      openMatchTest = new DelegateCommand(OnOpenMatchTest, CanOpenMatchTest);
      openReportMenu = new DelegateCommand(OnOpenReportMenu, CanOpenReportMenu);
      openSettings = new DelegateCommand(OnOpenSettings, CanOpenSettings);
      openWizard = new DelegateCommand(OnOpenWizard, CanOpenWizard);

      CheckForUpdatesCommand = new DelegateCommand(OnCheckForUpdates, CanCheckForUpdates);
    }

    /// <summary>
    ///   Close Method
    /// </summary>
    public void Close()
    {
      // Only logs. It does not close the current controller.
      logger.LogInformation("EventManagerShellController-Close");
    }

    /// <summary>
    ///   Opens the Shell with all controlls loaded and ready, then updates the Status Toolbar
    /// </summary>
    public void Initialize()
    {
      logger.LogInformation("EventManagerShellController-Initialize");

      // Register to hub events
      GameSpecificHubClientRegisterHandlers();
      HubClientRegisterHandlers();

      // Get the Shell form the startup
      Window shell = Application.Current.MainWindow;
      // Pass the Controller into the view model. Can then use it in the view
      shellViewModel = (ShellViewModel)shell.DataContext;

      //Add the Toolbar to the region
      IRegion region = regionManager.Regions["MainToolBarRegion"];
      // Views are keyed by their full type name. A view is added only if absent, so a repeated
      // Initialize does not add a second copy. The PLC handlers look the Status view up by the
      // same key.
      object view = region.GetView(typeof(EventManagerToolBar).FullName);
      if(view == null)
      {
        view = new EventManagerToolBar();
        region.Add((EventManagerToolBar)view, typeof(EventManagerToolBar).FullName);
      }

      // Add the Toolbar to the Status region
      region = regionManager.Regions["StatusRegion"];
      view = region.GetView(typeof(Status).FullName);
      if(view == null)
      {
        view = new Status();
        region.Add((Status)view, typeof(Status).FullName);
      }

      // These requests are sent after the handlers are registered and the Status view is in place,
      // so the replies can fill the status bar.
      hubClient.PLC_IO_STATUS_RequestUpdate();
      gameSpecificHubClient.PLC_IO_STATUS_GAMESPECIFIC_RequestUpdate();
    }

    /// <summary>
    ///   HubClient Dispose Handlers
    /// </summary>
    private void GameSpecificHubClientDisposeHandlers()
    {

    }

    /// <summary>
    ///   HubClient Register Handlers
    /// </summary>
    private void GameSpecificHubClientRegisterHandlers()
    {
      // Hub callbacks arrive on a SignalR thread. Handlers touch regions and view models, so they
      // are posted to the UI dispatcher without blocking the hub thread.
      gameSpecificHubClient.Hub.On<PLCIOStatusChangedData_GameSpecific>("PLC_IO_STATUS_GAMESPECIFIC_Changed", (data) =>
          { Application.Current.Dispatcher.InvokeAsync(() => OnPLCIOStatusGameSpecificChanged(data)); });
    }

    /// <summary>
    /// Hub Dispose Handlers
    /// </summary>
    private void HubClientDisposeHandlers()
    {
    }

    /// <summary>
    /// Hub Register Handlers
    /// </summary>
    private void HubClientRegisterHandlers()
    {
      // All handlers must be registered before the update requests in Initialize, so that the
      // replies are received.
      hubClient.Hub.On<PLCIOStatusChangedData>("PLC_IO_STATUS_Changed", (data) =>
        { Application.Current.Dispatcher.InvokeAsync(() => OnPLCIOStatusChanged(data)); });

      hubClient.Hub.On<MatchStatusInfo>("MatchStatusInfoChanged", (data) =>
        { Application.Current.Dispatcher.InvokeAsync(() => OnMatchStatusInfoChanged(data)); });

      hubClient.Hub.On("CurrentlyActiveEventDbCreated", () =>
        { Application.Current.Dispatcher.InvokeAsync((Action)(() => OnCurrentlyActiveEventDbCreated())); });

      hubClient.Hub.On<Guid>("CurrentlyActiveEventChanged", (data) =>
        { Application.Current.Dispatcher.InvokeAsync(() => OnCurrentlyActiveEventChanged(data)); });

      hubClient.Hub.On<SystemConfigKey>("SystemConfigValueChanged", (data) =>
      { Application.Current.Dispatcher.InvokeAsync(() => OnSystemConfigValueChanged(data)); });
    }

    private void OnSystemConfigValueChanged(Common.Base.Enums.SystemConfigKey data)
    {
      // Only the MatchPreview key re-queries the commands. Other keys are ignored here.
      if (data == Common.Base.Enums.SystemConfigKey.MatchPreview)
      {
        RaiseCanExecuteChanged();
      }
    }

    #region Open Wizard Command
    /// <summary>
    /// Gets the open wizard.
    /// </summary>
    /// <value>
    /// The open wizard.
    /// </value>
    public ICommand OpenWizard => openWizard;

    // Open Wizard Click
    private void OnOpenWizard()
    {
      // When the current controller is already the wizard it stays open, and OnOpenEventWizard is
      // called on it again.
      if(currentController != null)
        if(!(currentController is IEventWizardController))
        {
          currentController.Close();
          currentController = null;
        }

      eventWizardController.OnOpenEventWizard();
      currentController = eventWizardController;
    }

    /// <summary>
    /// Determines whether this instance [can Wizard] the specified on open.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if this instance [can Wizard] the specified on open; otherwise, <c>false</c>.
    /// </returns>
    private bool CanOpenWizard()
    {
      // The wizard opens only on the primary field, and only while the match is idle.
      if(MatchIdle && settingsService.FieldType == FieldTypes.Primary)
        return true;

      return false;
    }

    #endregion

    #region Open Match Play Command
    /// <summary>
    /// Gets the open match play.
    /// </summary>
    /// <value>
    /// The open match play.
    /// </value>
    public ICommand OpenMatchPlay => openMatchPlay;

    // Open MatchPlay Click
    private void OnOpenMatchPlay()
    {
      //Switch the controller first, then create our views
      if(currentController != null)
      {
        currentController.Close();
        currentController = null;
      }

      // MatchMode is assigned before PrepareViews and the open call.
      matchController.MatchMode = MatchModeType.Play;
      matchController.PrepareViews();
      matchController.OnOpenMatchPlay();
    }

    private bool CanOpenMatchPlay()
    {
      bool result = false;

      // CanExecute is called by WPF. Any exception from the service factories or their properties
      // is logged, and the command stays disabled instead of failing in the UI.
      try
      {
        // The && chain short-circuits. When MatchPlayAvailable is false, or the field type is
        // neither primary nor secondary, the services are never called.
        result = MatchPlayAvailable &&
                 (settingsService.FieldType == FieldTypes.Primary || settingsService.FieldType == FieldTypes.Secondary) &&
                 (systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveEvent &&
                  eventService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveEventDbExists);
      }
      catch(Exception ex) { logger.LogError("CanOpenMatchPlay", ex); }

      return result;
    }

    #endregion

    #region Open Match Test
    /// <summary>
    /// Gets the open match test.
    /// </summary>
    /// <value>
    /// The open match test.
    /// </value>
    public ICommand OpenMatchTest => openMatchTest;

    // Open MatchTest Click
    private void OnOpenMatchTest()
    {
      //Switch the controller first, then create our views
      if(currentController != null)
      {
        currentController.Close();
        currentController = null;
      }
      // The same sequence as match play, with the TEST mode.
      matchController.MatchMode = MatchModeType.Test;
      matchController.PrepareViews();
      matchController.OnOpenMatchTest();
    }

    private bool CanOpenMatchTest()
    {
      bool result = false;

      try
      {
        // Unlike match play, match test has no field type restriction.
        result = MatchTestAvailable &&
                 (systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveEvent && 
                  eventService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveEventDbExists);
      }
      catch (Exception ex) { logger.LogError("CanOpenMatchTest", ex); }

      return result;
    }

    #endregion

    #region Open Match Review Command
    /// <summary>
    /// Gets the open match review.
    /// </summary>
    /// <value>
    /// The open match review.
    /// </value>
    public ICommand OpenMatchReview => openMatchReview;

    // Open Match Review Click
    private void OnOpenMatchReview()
    {
      if(currentController != null)
        if(!(currentController is IMatchReviewController))
        {
          currentController.Close();
          currentController = null;
        }

      matchReviewController.OnOpenMatchReview();
      currentController = matchReviewController;
    }

    /// <summary>
    /// Determines whether this instance [can Match Review] the specified on open.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if this instance [can open match review] the specified on open; otherwise, <c>false</c>.
    /// </returns>
    private bool CanOpenMatchReview()
    {
      bool result = false;

      try
      {
        // Review depends on MatchIdle, not on MatchPlayAvailable, so it closes as soon as a match
        // is running.
        result = MatchIdle &&
                 (settingsService.FieldType == FieldTypes.Primary || settingsService.FieldType == FieldTypes.Secondary) &&
                 (systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveEvent &&
                  eventService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveEventDbExists);
      }
      catch(Exception ex) { logger.LogError("CanOpenMatchReview", ex); }

      return result;
    }
    #endregion


    #region Open Field Test Command
    /// <summary>
    /// Gets the open field test.
    /// </summary>
    /// <value>
    /// The open field test.
    /// </value>
    public ICommand OpenFieldTest => openFieldTest;

    // Open FieldTest Click
    private void OnOpenFieldTest()
    {
      if(currentController != null)
        if(!(currentController is IFieldTestController))
        {
          currentController.Close();
          currentController = null;
        }
      fieldTestController.OnOpenFieldTest();
      currentController = fieldTestController;
    }

    /// <summary>
    /// Determines whether this instance [can Field Test] the specified on open.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if this instance [can Field Test] the specified on open; otherwise, <c>false</c>.
    /// </returns>
    private bool CanOpenFieldTest()
    {
      if(MatchIdle)
      {
        return true;
      }

      return false;
    }

    #endregion

    #region Open Report Menu Command
    /// <summary>
    /// Gets the open report menu.
    /// </summary>
    /// <value>
    /// The open report menu.
    /// </value>
    public ICommand OpenReportMenu => openReportMenu;

    // Open ReportController Click
    private void OnOpenReportMenu()
    {
      if(currentController != null)
        if(!(currentController is Reports.Module.Interfaces.IReportMenuController))
        {
          currentController.Close();
          currentController = null;
        }

      reportController.OnOpenReportMenu();
      currentController = reportController;
    }

    /// <summary>
    /// Determines whether this instance [can open report menu] the specified on open.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if this instance [can open report menu] the specified on open; otherwise, <c>false</c>.
    /// </returns>
    private bool CanOpenReportMenu()
    {
      bool result = false;

      try
      {
        // Reports are limited to the primary field.
        result = ReportsAvailable && 
                 settingsService.FieldType == FieldTypes.Primary &&
                 (systemService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveEvent &&
                  eventService(settingsService.FieldType, primaryFieldUri).CurrentlyActiveEventDbExists);
      }
      catch(Exception ex) { logger.LogError("CanOpenReportMenu", ex); }

      return result;
    }

    #endregion

    #region Open Settings Command
    /// <summary>
    /// Gets the open settings.
    /// </summary>
    /// <value>
    /// The open settings.
    /// </value>
    public ICommand OpenSettings => openSettings;

    // Open Settings Click
    private void OnOpenSettings()
    {
      if(currentController != null)
        if(!(currentController is Settings.Module.Interfaces.ISettingsController))
        {
          currentController.Close();
          currentController = null;
        }

      settingsController.OnOpenSettings();
      currentController = settingsController;
    }

    /// <summary>
    /// Determines whether this instance [can Settings] the specified on open.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if this instance [can Settings] the specified on open; otherwise, <c>false</c>.
    /// </returns>
    private bool CanOpenSettings()
    {
      if(MatchIdle)
      {
        return true;
      }

      return false;
    }

    #endregion

    #region Open About Command
    /// <summary>
    /// Gets the open about.
    /// </summary>
    /// <value>
    /// The open about.
    /// </value>
    public ICommand OpenAbout => openAbout;

    // Open About Click
    private void OnOpenAbout()
    {
      if(currentController != null)
        if(!(currentController is IAboutController))
        {
          currentController.Close();
          currentController = null;
        }

      aboutController.OnOpenAbout();
      currentController = aboutController;
    }

    /// <summary>
    /// Determines whether this instance [can Open About] the specified on open.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if this instance [can open about] the specified on open; otherwise, <c>false</c>.
    /// </returns>
    private bool CanOpenAbout()
    {
      if(MatchIdle)
      {
        return true;
      }

      return false;
    }

    #endregion

    #region CheckForUpdates Command
    /// <summary>
    /// Gets the check for updates command.
    /// </summary>
    /// <value>
    /// The check for updates command.
    /// </value>
    public ICommand CheckForUpdatesCommand { get; private set; }

    /// <summary>
    /// Called when [check for updates].
    /// </summary>
    private void OnCheckForUpdates()
    {
      logger.LogInformation("OnCheckForUpdates");

      // This command only shows a notice and starts no download.
      messageBoxService.ShowMessage("Unavailable", "Automatic updates are unavailable in Off-Season Versions of RALVIDOR", MessageBoxButton.OK);
    }

    /// <summary>
    /// Downloads the manifest.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="DoWorkEventArgs" /> instance containing the event data.</param>
    private void DownloadManifest(object sender, DoWorkEventArgs args)
    {
      CloudBlobClient blobClient = new CloudBlobClient(new Uri(settingsService.AzureStorageEndpoint),
                                                       new StorageCredentials(settingsService.AzureAccountName,
                                                                              settingsService.AzureAccountKey));

      // Retrieve reference to a previously created container.
      CloudBlobContainer container = blobClient.GetContainerReference($"fmsreleases/{DateTime.UtcNow.Year}");

      // Retrieve reference to the blob named "Manifest.xml".
      ICloudBlob manifestFile = container.GetBlobReferenceFromServer("Manifest.xml");

      // Download the manifest file into memory
      MemoryStream manifestStream = new MemoryStream();
      // The download leaves the stream positioned at its end. Rewinding is required, or the
      // deserializer reads nothing and fails.
      manifestFile.DownloadToStream(manifestStream);
      manifestStream.Seek(0, SeekOrigin.Begin);

      // read manifest file from memory
      XmlSerializer sr = new XmlSerializer(typeof(Manifest));

      Manifest manifest = (Manifest)sr.Deserialize(manifestStream);

      // The result is handed to DownloadManifest_Completed, which runs on the thread that started
      // the worker.
      args.Result = manifest;
    }

    /// <summary>
    /// Downloads the manifest completed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="RunWorkerCompletedEventArgs" /> instance containing the event data.</param>
    private void DownloadManifest_Completed(object sender, RunWorkerCompletedEventArgs args)
    {
      messageBoxService.ShowBusy(false);

      // When DoWork threw, reading args.Result throws again, so the method must return before the
      // manifest is read.
      if(args.Error != null)
      {
        logger.LogError("Error downloading manifest file");

        ((IShellView)Application.Current.MainWindow).ShowBusy = false;
        messageBoxService.ShowBusy(false);
        messageBoxService.ShowError("There was an error retrieving the manifest file.", null);
        return;
      }

      Manifest downloadedManifest = (Manifest)args.Result;

      Assembly executingAssembly = Assembly.GetExecutingAssembly();
      FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(executingAssembly.Location);
      // FileVersion comes from the executing assembly's file. A missing or non-numeric value makes
      // the Version constructor throw.
      Version localVersion = new Version(versionInfo.FileVersion);
      ManifestItem cloudLatest = downloadedManifest.GetLatestVersion();

      // GetLatestVersion may return null when the manifest has no entry. That case is reported
      // before any version parsing.
      if(cloudLatest == null)
      {
        ((IShellView)Application.Current.MainWindow).ShowBusy = false;
        messageBoxService.ShowBusy(false);
        messageBoxService.ShowError("Update Status", new RALVIDORException("Could not find a manifest for given season."));
        return;
      }

      Version remoteVersion = new Version(cloudLatest.Version);
      if(localVersion >= remoteVersion)
      {
        ((IShellView)Application.Current.MainWindow).ShowBusy = false;
        messageBoxService.ShowBusy(false);
        messageBoxService.ShowSuccess("Update Status", "You are currently running the latest version.");
        return;
      }

      ((IShellView)Application.Current.MainWindow).ShowBusy = false;
      messageBoxService.ShowBusy(false);
      MessageBoxResult result = messageBoxService.ShowMessage("Update Status",
                                                           $"Version {remoteVersion} is available for download.\r\nWould you like to update to the latest version?",
                                                           MessageBoxButton.YesNo).Value;

      if(result == MessageBoxResult.Yes)
      {
        messageBoxService.ShowBusy(true);
        ((IShellView)Application.Current.MainWindow).ShowBusy = true;

        // The installer download runs off the UI thread. Because this handler runs on the UI
        // thread, the completed handler also returns to it. The busy indicators are set before the
        // worker starts.
        BackgroundWorker worker = new BackgroundWorker();
        worker.DoWork += DownloadInstaller;
        worker.RunWorkerCompleted += DownloadInstaller_Completed;

        // cloudLatest is passed as the worker argument and read back in DownloadInstaller from
        // args.Argument.
        worker.RunWorkerAsync(cloudLatest);
        return;
      }
    }

    /// <summary>
    /// Downloads the installer.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="DoWorkEventArgs" /> instance containing the event data.</param>
    private void DownloadInstaller(object sender, DoWorkEventArgs args)
    {
      // An argument that is not a ManifestItem becomes null, and the FileName access below then
      // throws into args.Error.
      ManifestItem execVersion = args.Argument as ManifestItem;
      string tempDownloadPath = Path.GetTempPath();
      // A new GUID folder in the temp path for each download keeps an earlier installer file from
      // clashing with this one.
      tempDownloadPath = Path.Combine(tempDownloadPath, Guid.NewGuid().ToString());

      Directory.CreateDirectory(tempDownloadPath);
      tempDownloadPath = Path.Combine(tempDownloadPath, execVersion.FileName);

      logger.LogInformation("Downloading installer to {0}", tempDownloadPath);

      CloudBlobClient blobClient = new CloudBlobClient(new Uri(settingsService.AzureStorageEndpoint),
                                                       new StorageCredentials(settingsService.AzureAccountName,
                                                                              settingsService.AzureAccountKey));

      CloudBlobContainer container = blobClient.GetContainerReference($"fmsreleases/{DateTime.UtcNow.Year}");

      CloudBlockBlob execBlob = container.GetBlockBlobReference(execVersion.FileName);

      // This setting is process-wide and affects every later HTTP connection, not just this
      // download. With 4 processors it allows 32 connections per endpoint.
      ServicePointManager.DefaultConnectionLimit = Environment.ProcessorCount * 8;

      // Properties.Length is filled in only by FetchAttributes. It must run before the size is
      // used as the progress total.
      execBlob.FetchAttributes();
      long bytesSent = execBlob.Properties.Length;
      AzureBlobEventStatus notification = new AzureBlobEventStatus { EventType = AzureBlobEventTypes.SoftwareUpdate,
                                                                     EventSizeBytes = bytesSent };
      CancellationToken cts = new CancellationToken();
      // Progress<T> captures the synchronization context of the thread that creates it. On the
      // worker thread there is none, so callbacks run on pool threads and share the one
      // notification object.
      IProgress<StorageProgress> progressHandler = new Progress<StorageProgress>(progress =>
                                                 {
                                                   // Shows the percentage of the total size with two
                                                   // decimals. For example, 5,242,880 of 10,485,760
                                                   // bytes gives "50.00". A zero-length blob gives 0/0,
                                                   // which formats as "NaN".
                                                   notification.EventProgress =
                                                     (((double) progress.BytesTransferred/bytesSent)*100).ToString("0.00");

                                                   hubClient.AzureBlobEventStatusChanged(notification);
                                                 });

      // Get the async task to run
      var task = execBlob.DownloadToFileAsync(tempDownloadPath, FileMode.Create, null, null, null, progressHandler, cts);

      // Wait to run until
      task.Wait();

      args.Result = tempDownloadPath;
    }

    /// <summary>
    /// Downloads the installer completed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
    private void DownloadInstaller_Completed(object sender, RunWorkerCompletedEventArgs args)
    {
      messageBoxService.ShowBusy(false);

      if(args.Error != null)
      {
        logger.LogError("Error downloading updater file", args.Error);

        ((IShellView)Application.Current.MainWindow).ShowBusy = false;
        messageBoxService.ShowBusy(false);
        messageBoxService.ShowError("Error downloading installer file.", args.Error);
        return;
      }

      ((IShellView)Application.Current.MainWindow).ShowBusy = false;
      messageBoxService.ShowBusy(false);
      ((IShellView)Application.Current.MainWindow).AutoUpdateInProgress = true;

      // The order matters. AudienceDisplay processes are ended, the installer is started as a
      // separate process, and only then does this application shut down.
      string installerFilePath = (string)args.Result;

      // kill any running instances of audience display
      Process[] pname = System.Diagnostics.Process.GetProcessesByName("AudienceDisplay");
      foreach(Process p in pname)
      {
        p.Kill();
      }

      LaunchUpdate(installerFilePath);

      Application.Current.Shutdown();
    }

    /// <summary>
    /// Launches the update.
    /// </summary>
    /// <param name="localFile">The local file.</param>
    public void LaunchUpdate(string localFile)
    {
      logger.LogInformation("Launch the RALVIDOR installer to update the application from {0}", localFile);

      ProcessStartInfo startInfo = new ProcessStartInfo();
      startInfo.CreateNoWindow = true;
      startInfo.UseShellExecute = false;
      startInfo.FileName = localFile;
      startInfo.WindowStyle = ProcessWindowStyle.Hidden;
      startInfo.Arguments = "/passive";

      try
      {
        // A failed start is only logged. The caller still shuts the application down afterward.
        Process.Start(startInfo);
      }
      catch(Exception ex)
      {
        logger.LogError("Error starting the upgrade process", ex);
      }
    }

    /// <summary>
    /// Determines whether this instance [can Check for Updates] the specified on open.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if this instance [can check for updates] the specified on open; otherwise, <c>false</c>.
    /// </returns>
    private bool CanCheckForUpdates()
    {
      return true;
    }
    #endregion

    /// <summary>
    /// Called when [PLCIO Status changed].
    /// </summary>
    /// <param name="statusChanged">The status changed.</param>
    private void OnPLCIOStatusChanged(PLCIOStatusChangedData statusChanged)
    {
      // Get the status view
      IRegion region = regionManager.Regions["StatusRegion"];
      FrameworkElement view = (FrameworkElement)region.GetView(typeof(Status).FullName);
      // Updates arrive only after the Status view exists. Before then the cached flags are not
      // touched either, so bits reported earlier are lost until the PLC reports them as changed
      // again.
      if(view != null)
      {
        try
        {
          // Get our ViewModel
          RALVIDOR.Infrastructure.ViewModels.StatusViewModel viewModel = (RALVIDOR.Infrastructure.ViewModels.StatusViewModel)view.DataContext;

          // PLC-PC heart beat status
          if((statusChanged.IOStatusChanged & PLC_IO_STATUS_Type.PLCHeartbeat) > 0)
          {
            // Set our flag
            viewModel.PLCHeartBeat = (statusChanged.IOStatusValue & PLC_IO_STATUS_Type.PLCHeartbeat) > 0;
          }

          // IOStatusChanged is a mask of the bits that changed, and IOStatusValue holds their
          // current values. For example, a message that marks only BLU_SCC as changed, with the
          // bit set, while redSCC is still cached false, shows "ERROR: Red SCC Not Ready".
          bool bSCCChanged = false;
          if((statusChanged.IOStatusChanged & PLC_IO_STATUS_Type.BlueSCC) > 0)
          {
            blueSCC = (statusChanged.IOStatusValue & PLC_IO_STATUS_Type.BlueSCC) > 0;
            bSCCChanged = true;
          }
          if((statusChanged.IOStatusChanged & PLC_IO_STATUS_Type.RedSCC) > 0)
          {
            redSCC = (statusChanged.IOStatusValue & PLC_IO_STATUS_Type.RedSCC) > 0;
            bSCCChanged = true;
          }

          if(bSCCChanged)
          {
            if(blueSCC && redSCC)
            {
              viewModel.PLCSCCIOOK = SCCStatus.Ready;
              viewModel.PLCSCCStatus = "OK";
            }
            else if(blueSCC && !redSCC)
            {
              viewModel.PLCSCCIOOK = SCCStatus.NotReady;
              viewModel.PLCSCCStatus = "ERROR: Red SCC Not Ready";
            }
            else if(!blueSCC && redSCC)
            {
              viewModel.PLCSCCIOOK = SCCStatus.NotReady;
              viewModel.PLCSCCStatus = "ERROR: Blue SCC Not Ready";
            }
            else
            {
              viewModel.PLCSCCIOOK = SCCStatus.NotReady;
              viewModel.PLCSCCStatus = "ERROR: Blue and Red SCC Not Ready";
            }
          }

          // check for ref comm status changed
          bool bRefCommChanged = false;
          if((statusChanged.IOStatusChanged & PLC_IO_STATUS_Type.RefCommBF) > 0)
          {
            this.ref_comm_bf = (statusChanged.IOStatusValue & PLC_IO_STATUS_Type.RefCommBF) > 0;
            bRefCommChanged = true;
          }
          if((statusChanged.IOStatusChanged & PLC_IO_STATUS_Type.RefCommBS) > 0)
          {
            this.ref_comm_bs = (statusChanged.IOStatusValue & PLC_IO_STATUS_Type.RefCommBS) > 0;
            bRefCommChanged = true;
          }
          if((statusChanged.IOStatusChanged & PLC_IO_STATUS_Type.RefCommHR) > 0)
          {
            this.ref_comm_hr = (statusChanged.IOStatusValue & PLC_IO_STATUS_Type.RefCommHR) > 0;
            bRefCommChanged = true;
          }
          if((statusChanged.IOStatusChanged & PLC_IO_STATUS_Type.RefCommRF) > 0)
          {
            this.ref_comm_rf = (statusChanged.IOStatusValue & PLC_IO_STATUS_Type.RefCommRF) > 0;
            bRefCommChanged = true;
          }
          if((statusChanged.IOStatusChanged & PLC_IO_STATUS_Type.RefCommRS) > 0)
          {
            this.ref_comm_rs = (statusChanged.IOStatusValue & PLC_IO_STATUS_Type.RefCommRS) > 0;
            bRefCommChanged = true;
          }

          if(bRefCommChanged)
          {
            // All five referee links must be up for OK. Otherwise the missing ones are listed in
            // the order BS, BF, HR, RF, RS, each followed by a space. With BF and HR down the text
            // is "ERROR: BF HR " and the count is 2. The count is null only when all are OK.
            if(this.ref_comm_bs && this.ref_comm_bf && this.ref_comm_rf && this.ref_comm_rs && this.ref_comm_hr)
            {
              viewModel.RefCommOK = true;
              viewModel.RefsWithNoCommCount = null;
              viewModel.RefsWithNoComm = "OK";
            }
            else
            {
              string output = "ERROR: ";
              int count = 0;
              viewModel.RefCommOK = false;

              if(!this.ref_comm_bs)
              {
                output += "BS ";
                count++;
              }
              if(!this.ref_comm_bf)
              {
                output += "BF ";
                count++;
              }
              if(!this.ref_comm_hr)
              {
                output += "HR ";
                count++;
              }
              if(!this.ref_comm_rf)
              {
                output += "RF ";
                count++;
              }
              if(!this.ref_comm_rs)
              {
                output += "RS ";
                count++;
              }

              viewModel.RefsWithNoCommCount = count;
              viewModel.RefsWithNoComm = output;
              bRefCommChanged = false;
            }
          }

          // Arena Stack Light 11 & 12 Status
          if((statusChanged.IOStatusChanged & PLC_IO_STATUS_Type.ArenaStack) > 0)
          {
            if((statusChanged.IOStatusValue & PLC_IO_STATUS_Type.ArenaStack) > 0)
            {
              viewModel.ArenaStackOK = "OK";
            }
            else
            {
              viewModel.ArenaStackOK = "ERROR";
            }
          }
        }
        catch (Exception ex)
        {
          logger.LogError("Error processing PLCIOStatusChanged", ex);
        }
      }
    }

    private void OnPLCIOStatusGameSpecificChanged(PLCIOStatusChangedData_GameSpecific statusChanged)
    {
      // Get the status view
      IRegion region = regionManager.Regions["StatusRegion"];
      FrameworkElement view = (FrameworkElement)region.GetView(typeof(Status).FullName);
      if (view != null)
      {
        try
        {
          // Get our ViewModel
          RALVIDOR.Infrastructure.ViewModels.StatusViewModel viewModel = (RALVIDOR.Infrastructure.ViewModels.StatusViewModel)view.DataContext;

          // Same mask scheme as the main PLC status, using the game-specific bits. Both power
          // ports must be ready for OK. The message names the port that is not ready.
          bool bPowerPortChanged = false;
          if (((int)statusChanged.IOStatusChanged & (int)IOStatusChange.OppHub1Lamp_Online) > 0)
          {
            powerPortBlue = ((int)statusChanged.IOStatusValue & (int)IOStatusChange.OppHub1Lamp_Online) > 0;
            bPowerPortChanged = true;
          }
          if (((int)statusChanged.IOStatusChanged & (int)IOStatusChange.OppHub2Lamp_Online) > 0)
          {
            powerPortRed = ((int)statusChanged.IOStatusValue & (int)IOStatusChange.OppHub2Lamp_Online) > 0;
            bPowerPortChanged = true;
          }

          if (bPowerPortChanged)
          {
            if (powerPortBlue && powerPortRed)
            {
              viewModel.PowerPortStatus = SCCStatus.Ready;
              viewModel.PowerPortStatusMessage = "OK";
            }
            else if (powerPortBlue)
            {
              viewModel.PowerPortStatus = SCCStatus.NotReady;
              viewModel.PowerPortStatusMessage = "ERROR: Red Alliance / Blue Power Port Not Ready";
            }
            else if (powerPortRed)
            {
              viewModel.PowerPortStatus = SCCStatus.NotReady;
              viewModel.PowerPortStatusMessage = "ERROR: Blue Alliance / Red Power Port Not Ready";
            }
            else
            {
              viewModel.PowerPortStatus = SCCStatus.NotReady;
              viewModel.PowerPortStatusMessage = "ERROR: Blue and Red Power Ports Not Ready";
            }
          }

          bool bShieldChanged = false;
          // The shield generator and control panel link are each a single bit, so each maps
          // straight to OK or "ERROR: Not Ready".
          if (((int)statusChanged.IOStatusChanged & (int)IOStatusChange.AccLamp_Online) > 0)
          {
            shieldGenerator = ((int)statusChanged.IOStatusValue & (int)IOStatusChange.AccLamp_Online) > 0;
            bShieldChanged = true;
          }

          if (bShieldChanged)
          {
            if (shieldGenerator)
            {
              viewModel.ShieldGeneratorStatus = SCCStatus.Ready;
              viewModel.ShieldGeneratorStatusMessage = "OK";
            }
            else
            {
              viewModel.ShieldGeneratorStatus = SCCStatus.NotReady;
              viewModel.ShieldGeneratorStatusMessage = "ERROR: Not Ready";
            }
          }

          bool bCPLinkIOChanged = false;
          if (((int)statusChanged.IOStatusChanged & (int)IOStatusChange.ExitHardware_Online) > 0)
          {
            controlPanelLinkIO = ((int)statusChanged.IOStatusValue & (int)IOStatusChange.ExitHardware_Online) > 0;
            bCPLinkIOChanged = true;
          }

          if (bCPLinkIOChanged)
          {
            if (controlPanelLinkIO)
            {
              viewModel.ControlPanelLinkStatus = SCCStatus.Ready;
              viewModel.ControlPanelLinkStatusMessage = "OK";
            }
            else
            {
              viewModel.ControlPanelLinkStatus = SCCStatus.NotReady;
              viewModel.ControlPanelLinkStatusMessage = "ERROR: Not Ready";
            }
          }
        }
        catch (Exception ex)
        {
          logger.LogError("Error processing PLCIOStatusGameSpecificChanged", ex);
        }
      }
    }

    /// <summary>
    ///   Called when [match status changed].
    /// </summary>
    /// <param name="statusParam">The status parameter.</param>
    private void OnMatchStatusInfoChanged(MatchStatusInfo statusParam)
    {
      // These states count as idle, so every screen may open.
      if(statusParam.MatchState == MatchStateType.NoCurrentlyActiveEvent ||
          statusParam.MatchState == MatchStateType.NoCurrentlyActiveTournamentLevel ||
          statusParam.MatchState == MatchStateType.WaitingForPrestart ||
          statusParam.MatchState == MatchStateType.WaitingForPrestartTO ||
          statusParam.MatchState == MatchStateType.WaitingForPostResults)
      {
        MatchIdle = true;
        ReportsAvailable = true;
        MatchPlayAvailable = true;
        MatchTestAvailable = true;
      }
      // The 2022 match states have no paused periods; each paused line reads as its period.
      else if(statusParam.MatchState == MatchStateType.MatchAuto ||
               statusParam.MatchState == MatchStateType.MatchTransition ||
               statusParam.MatchState == MatchStateType.MatchTransition ||
               statusParam.MatchState == MatchStateType.MatchTeleop ||
               statusParam.MatchState == MatchStateType.MatchTeleop ||
               statusParam.MatchState == MatchStateType.MatchAuto)
      {
        // In a running or paused match, screens that need an idle match are disabled, and reports
        // stay available.
        MatchIdle = false;
        ReportsAvailable = true;

        // During a running match only one of MatchTestAvailable and MatchPlayAvailable is set to
        // true. The other is set to false. Item2 is compared
        // with the field type's test match number to choose which one.
        MatchPlayAvailable = false;
        MatchTestAvailable = false;
        Tuple<TournamentLevel, int, int> currentMatchTestNbr = eventService(settingsService.FieldType, primaryFieldUri).GetCurrentMatchAndPlayNumber(settingsService.FieldType);
        if(currentMatchTestNbr.Item2 == RALVIDORStaticValues.GetTestMatchNumber(settingsService.FieldType))
          MatchTestAvailable = true;
        else
          MatchPlayAvailable = true;
      }
      else
      {
        // Any other match state disables every flag-gated command.
        MatchIdle = false;
        ReportsAvailable = false;
        MatchPlayAvailable = false;
        MatchTestAvailable = false;
      }

      RaiseCanExecuteChanged();
    }

    private void OnCurrentlyActiveEventDbCreated()
    {
      RaiseCanExecuteChanged();
    }

    private void OnCurrentlyActiveEventChanged(Guid ralvidorEventIdParam)
    {
      // The active event is reset before the commands are re-queried, so their CanExecute checks
      // see the new event.
      systemService(settingsService.FieldType, primaryFieldUri).ResetCurrentlyActiveEvent(ralvidorEventIdParam);
      RaiseCanExecuteChanged();
    }

    /// <summary>
    ///   Raises the can execute changed.
    /// </summary>
    private void RaiseCanExecuteChanged()
    {
      // CheckForUpdatesCommand is not raised here because its CanExecute is always true.
      openAbout.RaiseCanExecuteChanged();
      openMatchPlay.RaiseCanExecuteChanged();
      openMatchReview.RaiseCanExecuteChanged();
      openMatchTest.RaiseCanExecuteChanged();
      openFieldTest.RaiseCanExecuteChanged();
      openSettings.RaiseCanExecuteChanged();
      openReportMenu.RaiseCanExecuteChanged();
      openWizard.RaiseCanExecuteChanged();
    }

    #region IDisposable Support
    public void Dispose()
    {
      Dispose(true);
      // The finalizer is suppressed because managed cleanup has already run.
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
    protected virtual void Dispose(bool disposing)
    {
      // Only the infrastructure hub client is released here, and only on an explicit Dispose.
      if(disposing)
      {
        // Dispose of managed state (managed objects).
        hubClient.Dispose();
      }
    }

    /// <summary>
    /// The finalizer passes false, so no managed objects are touched from the finalizer thread.
    /// </summary>
    ~EventManagerShellController()
    {
      // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
      Dispose(false);
    }
    #endregion
  }
}
