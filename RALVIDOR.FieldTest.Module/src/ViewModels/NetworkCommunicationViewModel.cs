/*
 * Backs the network-communication panel with two checks. The internet check pings a list of public
 * hosts on a BackgroundWorker. The audience-screen check asks the infrastructure hub to ping the
 * displays and collects their replies, which arrive asynchronously through a SignalR handler
 * registered in the constructor. Status flags and the list of responding displays are bindable
 * properties. Dispose unregisters the handler.
 */
using RALVIDOR.Common.Base;

namespace RALVIDOR.FieldTest.Module.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.ComponentModel;
    using System.Windows.Input;
    using Autofac;
    using Microsoft.AspNetCore.SignalR.Client;
    using Microsoft.Extensions.Logging;
    using Prism.Commands;
    using Prism.Mvvm;
    using RALVIDOR.Common.Contract.Interfaces;
    using RALVIDOR.Contract;
    using RALVIDOR.Contract.Interfaces;
    using System.Linq;
    using RALVIDOR.Infrastructure;

    public class NetworkCommunicationViewModel : BindableBase, IDisposable
    {
        private bool audienceScreenPingPassed;
        private bool audiencePlaySoundOnPing;
        private bool internetConnectivityPassed;
        /// <summary>
        /// Holds one entry per distinct reply from a display. It is cleared at the start of each
        /// inventory run.
        /// </summary>
        private ObservableCollection<AudiencePingResponse> audienceDisplaysOnNetwork = new ObservableCollection<AudiencePingResponse>();
        /// <summary>
        /// Registration token returned by the SignalR On call. Disposing it removes the
        /// audience-ping handler.
        /// </summary>
        private IDisposable AudienceScreenPingResponseHandler = null;

        private IInfrastructureHubClient hubClient;
        private IMessageBoxService messageBox;
        private ILogger logger;

        private bool audienceTestInProgressText;
        /// <summary>
        /// Read by no member here.
        /// </summary>
        private static string pingTestInProgress = "Running Test, or None Found";
        /// <summary>
        /// Starts true. The inventory run turns it off for good, and the in-progress flag then
        /// takes over.
        /// </summary>
        private bool audienceTestDefaultText = true;

        public NetworkCommunicationViewModel(IInfrastructureHubClient hubClientParam, IMessageBoxService messageBoxParam, ILogger<NetworkCommunicationViewModel> loggerParam)
        {
            hubClient = hubClientParam;
            messageBox = messageBoxParam;
            logger = loggerParam;

            OnAudienceTakeInventory = new DelegateCommand(onAudienceInventory);
            OnInternet = new DelegateCommand(onInternet);

            HubClientRegisterHandlers();
        }

        private void HubClientRegisterHandlers()
        {
            // Replies can arrive on a SignalR thread, so each one is dispatched to the UI thread
            // before it touches the ObservableCollection.
            AudienceScreenPingResponseHandler = ((IHubClient)hubClient).Hub.On<AudiencePingResponse>(nameof(IInfrastructureHubClient.AudienceScreenPingResponse), (data) => Application.Current.Dispatcher.InvokeAsync(() => onAudiencePingResponse(data)));
        }

        public ICommand OnAudienceTakeInventory { get; private set; }
        public ICommand OnInternet { get; private set; }

        /// <summary>
        /// Turns on the busy indicator and starts the worker. The completed handler turns the
        /// indicator off.
        /// </summary>
        public void onInternet()
        {
            var internetWorker = new BackgroundWorker();
            internetWorker.DoWork += this.onInternetTestWorker_DoWork;
            internetWorker.RunWorkerCompleted += onInternetTestWorker_RunWorkerCompleted;

            messageBox.ShowBusy(true);
            (Application.Current.MainWindow as IShellView).ShowBusy = true;

            internetWorker.RunWorkerAsync();
        }

        private void onInternetTestWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var testResult = true;
            Exception exception = null;
            try
            {
                var addressesToPing = new[] { "www.google.com", "www.azure.microsoft.com", "www.robotics-hq.example" };
                // Any stops at the first address that answers, so the later hosts are pinged only
                // if the earlier ones fail.
                var internetConnectionPassed = addressesToPing.Any(NetworkUtility.PingAddress);
                if (!internetConnectionPassed)
                    throw new RALVIDORException("Connectivity Test Failed: Unable To Connect to League HQ");

                // Runs on the worker thread, so the property-changed notification is raised from
                // that thread.
                InternetConnectivityPassed_Display = true;
            }
            catch (Exception ex)
            {
                testResult = false;
                exception = ex;
                InternetConnectivityPassed_Display = false;
                // handling in the result
            }

           // Every error is caught above, so success or failure travels to the completed handler
           // in this tuple instead of through e.Error.
           e.Result = Tuple.Create(testResult, exception);
        }

        /// <summary>
        /// Runs on the thread that started the worker, here the UI thread, so it can safely touch
        /// the message box and shell.
        /// </summary>
        private void onInternetTestWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            (Application.Current.MainWindow as IShellView).ShowBusy = false;
            messageBox.ShowBusy(false);

            var result = e.Result as Tuple<bool, Exception>;
            var success = result.Item1;
            if (success)
                return;
            else
                messageBox.ShowError("Unable to Access League HQ", result.Item2);

        }


        /// <summary>
        /// Resets the status and list, then sends the ping request. Success is set only later, if a
        /// display replies.
        /// </summary>
        private void onAudienceInventory()
        {
            try
            {
                AudienceScreenPingPassed_Display = false;
                AudienceDisplaysOnNetwork.Clear();
                AudienceTestDefaultText = false;
                AudienceTestInProgressText = true;
                // The checkbox value is passed with the request to choose whether the displays
                // play a sound.
                hubClient.PingAudienceScreen(AudiencePlaySoundOnPing);
            }
            catch (ApplicationException e)
            {
                logger.LogError("Audience screen testing: ", e);
                messageBox.ShowError(e.Message, e);
            }
            catch (Exception ex)
            {
                logger.LogError("Unknown exception while testing the audience screen", ex);
                messageBox.ShowError("Unknown Error occurred while testing the audience screen", ex);
            }
        }

        private void onAudiencePingResponse(AudiencePingResponse pingResponse)
        {
            // Duplicate replies are dropped by matching both machine name and UtcNow. For example,
            // two replies from the same machine with different UtcNow values are both listed.
            if (!AudienceDisplaysOnNetwork.Any(x => x.MachineName == pingResponse.MachineName && x.UtcNow == pingResponse.UtcNow))
            {
                AudienceDisplaysOnNetwork.Add(pingResponse);
            }

            // Any single reply counts as a pass and hides the in-progress text.
            AudienceTestInProgressText = false;
            AudienceScreenPingPassed_Display = true;
        }

        #region Properties

        /// <summary>
        /// status field
        /// </summary>
        public bool AudienceScreenPingPassed_Display
        {
            get { return audienceScreenPingPassed; }
            set { SetProperty(ref audienceScreenPingPassed, value); }
        }

        /// <summary>
        /// checkbox field
        /// </summary>
        public bool AudiencePlaySoundOnPing
        {
            get { return audiencePlaySoundOnPing; }
            set { SetProperty(ref audiencePlaySoundOnPing, value); }
        }

        /// <summary>
        /// status field
        /// </summary>
        public bool InternetConnectivityPassed_Display
        {
            get { return internetConnectivityPassed; }
            set { SetProperty(ref internetConnectivityPassed, value); }
        }

        public ObservableCollection<AudiencePingResponse> AudienceDisplaysOnNetwork
        {
            get { return audienceDisplaysOnNetwork; }
            set { SetProperty(ref audienceDisplaysOnNetwork, value); }
        }

        public bool AudienceTestInProgressText
        {
            get { return audienceTestInProgressText; }
            set { SetProperty(ref audienceTestInProgressText, value); }
        }

        public bool AudienceTestDefaultText
        {
            get { return audienceTestDefaultText; }
            set { SetProperty(ref audienceTestDefaultText, value); }
        }
        #endregion Properties

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this); // Finalize method should be meaningless if we call this
        }

        ~NetworkCommunicationViewModel()
        {
            Dispose(false);
        }

        /// <summary>
        /// The finalizer path passes false, so only an explicit Dispose removes the hub handler.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                HubClientDisposeHandlers();
            }
        }

        private void HubClientDisposeHandlers()
        {
            // Nulling the token after disposing it lets Dispose be called again without effect.
            if (AudienceScreenPingResponseHandler != null)
            {
                AudienceScreenPingResponseHandler.Dispose();
                AudienceScreenPingResponseHandler = null;
            }
        }
    }
}
