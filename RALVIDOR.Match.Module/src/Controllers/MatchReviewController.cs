/*
 * Coordinates the match review screens by handing most work to a generic review controller and
 * handling the per-match log modal itself. The constructor links the generic controller back to
 * this instance, builds the primary field address from settings, subscribes to hub config-change
 * notifications and reads the current field type. ShowLog opens a child Autofac scope and resolves
 * or reuses the log view in the main modal region. It fills that view's model from the data
 * service only when the view is first created. CloseLog removes the view, and both CloseLog and
 * Close dispose the child scope, so the next ShowLog starts fresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Autofac;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure;
using RALVIDOR.Match.Module.ViewModels;
using RALVIDOR.Match.Module.Views;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using Prism.Regions;

namespace RALVIDOR.Match.Module.Controllers
{
    public class MatchReviewController : IMatchReviewController
    {
        protected Prism.Commands.DelegateCommand<string> _matchReviewCommand;

        private readonly IInfrastructureHubClient hubClient;

        /// <summary>
        /// Factory that builds a data service for a field type and base address; ShowLog calls it
        /// on each fresh log load with the current field type and the primary field URI.
        /// </summary>
        private readonly Func<FieldTypes, Uri, IMatchDataService> dataService;

        private readonly Uri primaryFieldUri;

        private readonly ISettingsDataService settingsService;

        /// <summary>
        /// The Practice default is replaced in the constructor from settings and again on each
        /// FieldType config change, and it selects which data service ShowLog asks for.
        /// </summary>
        private FieldTypes currentFieldType = FieldTypes.Practice;

        private readonly IMessageBoxService messageBoxService;

        private readonly IRegionManager regionManager;

        private readonly ILogger logger;

        private readonly IGameGenericReviewController gameGenericController;

        private readonly ILifetimeScope parentScope;

        /// <summary>
        /// Created lazily by ShowLog and disposed and nulled by CloseLog or Close, so views
        /// resolved from it live only until one of those runs.
        /// </summary>
        private ILifetimeScope childScope;

        public MatchReviewController(
            ILifetimeScope scopeParam,
            IRegionManager regionManagerParam,
            IInfrastructureHubClient hubClientParam,
            Func<FieldTypes, Uri, IMatchDataService> dataServiceParam,
            ISettingsWithNotifyDataService settingsServiceParam,
            IGameGenericReviewController gameGenericControllerParam,
            IMessageBoxService messageBoxServiceParam,
            ILogger<MatchReviewController> loggerParam)
        {
            parentScope = scopeParam;
            messageBoxService = messageBoxServiceParam;
            hubClient = hubClientParam;

            dataService = dataServiceParam;
            settingsService = settingsServiceParam;
            regionManager = regionManagerParam;
            logger = loggerParam;
            gameGenericController = gameGenericControllerParam;

            // Gives the generic controller a back-reference to this instance.
            gameGenericController.MatchReviewController = this;

            primaryFieldUri = new Uri("http://" + settingsService.PrimaryFieldConnectionString);

            HubClientRegisterHandlers();

            currentFieldType = settingsService.FieldType;
        }

        private void HubClientDisposeHandlers()
        {
        }
        private void HubClientRegisterHandlers()
        {
            // SignalR invokes handlers off the UI thread, so the work is posted to the WPF
            // dispatcher before controller state is touched.
            hubClient.Hub.On<SystemConfigKey>("SystemConfigValueChanged", data =>
            {
                System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    SystemConfigValueChangedEvent(data);
                });
            });
        }

        public void Close()
        {
            gameGenericController.Close();

            if (childScope != null)
            {
                childScope.Dispose();
                childScope = null;
            }
        }

        public void Initialize()
        {
            gameGenericController.Initialize();
        }

        #region Properties
        public IGameGenericReviewController GameController
        {
            get { return gameGenericController; }
        }
        #endregion

        #region Private Helpers

        private void SystemConfigValueChangedEvent(SystemConfigKey param)
        {
            // Other config keys are ignored, and the new value is read back from settings rather
            // than taken from the notification.
            if (param == SystemConfigKey.FieldType)
            {
                currentFieldType = settingsService.FieldType;
            }
        }

        #endregion

        public void OnOpenMatchReview()
        {
            gameGenericController.OnOpenMatchReview(0);
        }

        public void ShowLog(Guid matchIdParam, int matchNumberParam, int teamNumberParam, AllianceType allianceParam, StationType stationParam)
        {
            // A scope left open by an earlier ShowLog without a CloseLog is reused.
            if (childScope == null)
            {
                childScope = parentScope.BeginLifetimeScope();
            }

            ((IShellView)Application.Current.MainWindow).ShowModal = true;
            IRegion modalRegion = regionManager.Regions["MainModalRegion"];
            // An existing log view is only reactivated, not reloaded, so a second call's match,
            // team, alliance and station are ignored until CloseLog removes the view.
            var view = (FrameworkElement)modalRegion.GetView(typeof(MatchShowLog).FullName);
            if (view == null)
            {
                view = childScope.Resolve<MatchShowLog>();
                modalRegion.Add(view, typeof(MatchShowLog).FullName);

                // The resolved view's DataContext must be a MatchShowLogViewModel, otherwise this
                // cast throws.
                var viewModel = (MatchShowLogViewModel)view.DataContext;
                viewModel.MatchNumber = matchNumberParam;
                viewModel.TeamNumber = teamNumberParam;
                viewModel.Alliance = allianceParam;
                viewModel.Station = stationParam;

                // A null result leaves the list empty, so the view still opens with no rows.
                var logItems = dataService(currentFieldType, primaryFieldUri).GetLog(matchIdParam, allianceParam, stationParam);

                var items = new ObservableCollection<MatchShowLogDetailViewModel>();

                if (logItems != null)
                {
                    foreach (var logItem in logItems)
                    {
                        // Each log item is disposed once its values are copied into a detail view
                        // model, so the detail rows keep no reference to it.
                        using (var logItemValue = logItem)
                        {
                            IMatchModuleMatchShowLogViewItem logItemValueValue = logItemValue.Value;
                            var details = new MatchShowLogDetailViewModel()
                            {
                                TimeStamp = logItemValueValue.TimeStamp,
                                MatchTime = logItemValueValue.MatchTime,
                                Auto = logItemValueValue.Auto,
                                DSLinkActive = logItemValueValue.DSLinkActive,
                                Enabled = logItemValueValue.Enabled,
                                EStopPressed = logItemValueValue.EStopPressed,
                                LinkActive = logItemValueValue.LinkActive,
                                RadioLink = logItemValueValue.RadioLink,
                                RIOLink = logItemValueValue.RIOLink,
                                AverageTripTime = logItemValueValue.AverageTripTime,
                                LostPackets = logItemValueValue.LostPackets,
                                Battery = logItemValueValue.Battery,
                                Signal = logItemValueValue.Signal,
                                Noise = logItemValueValue.Noise,
                                DataRateTotal = logItemValueValue.DataRateTotal
                            };
                            items.Add(details);
                        }
                    }
                }

                viewModel.LogDetails = items;
            }
            // Runs for both a newly created and a reused view.
            modalRegion.Activate(view);
        }

        public void CloseLog()
        {
            ((IShellView)Application.Current.MainWindow).ShowModal = false;
            IRegion modalRegion = regionManager.Regions["MainModalRegion"];
            // Removing the view here makes the next ShowLog resolve a new view and fetch the log
            // again.
            object view = modalRegion.GetView(typeof(MatchShowLog).FullName);
            if (view != null)
            {
                modalRegion.Remove(view);
            }

            // Disposing the Autofac scope also disposes disposable components resolved from it,
            // such as the log view's dependencies.
            if (childScope != null)
            {
                childScope.Dispose();
                childScope = null;
            }
        }
    }
}
