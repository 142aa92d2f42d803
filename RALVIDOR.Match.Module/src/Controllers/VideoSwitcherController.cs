/*
 * Keeps one selected video switch in step across the shared EventManagerPresentationModel, the
 * in-process event aggregator and the RALVIDOR publish and subscribe services. Initialize
 * subscribes for VideoSwitchChanged and then loads the switch options from an XML file under the
 * application folder. A local SwitchVideo publishes to RALVIDOR and to the aggregator, then flags
 * the matching option, while a remote change for the current event only flags the option.
 * Selecting sets IsSelected true on the options whose SwitchNumber equals the chosen one and false
 * on all the others.
 */
using System;
using System.Windows;
using System.IO;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Logging;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Extensions;
using RALVIDOR.Contract.Service;
using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Infrastructure.Services;
using RALVIDOR.Infrastructure.Events;
using RALVIDOR.Match.Module.Views;
using System.Collections.ObjectModel;

namespace RALVIDOR.Match.Module.Controllers
{
    /// <summary>
    /// Keeps the model's video switch selection in step with switches picked here and switches
    /// published by other RALVIDOR clients.
    /// </summary>
    public class VideoSwitcherController : IVideoSwitcherController
    {

        #region Fields

        private IVideoSwitcherView _videoSwitcherView;
        private ILoggerFacade _logger;

        private IFMSSubscribeService _subscriptionService;
        private IFMSPublishService _publishService;

        private EventManagerPresentationModel _eventManagerModel;

        private IEventAggregator _eventAggregator;

        private string _configPath;

        /// <summary>
        /// Leaves every field null, so Initialize and SwitchVideo can only work on an instance
        /// built by the constructor below.
        /// </summary>
        public VideoSwitcherController() { }

        #endregion


        #region Constructors
        public VideoSwitcherController(ILoggerFacade logger,
                                IVideoSwitcherView view,
                                EventManagerPresentationModel model,
                                IFMSSubscribeService subscriptionService,
                                IFMSPublishService publishService,
                                IEventAggregator eventAggregator)
        {
            _videoSwitcherView = view;
            // Sets the view's Controller to this instance; replacing the view later through
            // VideoSwitchView does not do the same for the new view.
            _videoSwitcherView.Controller = this;

            _eventManagerModel = model;

            _logger = logger;

            _eventAggregator = eventAggregator;

            _subscriptionService = subscriptionService;
            _publishService = publishService;

            // Resolved against the application's base directory rather than the working directory,
            // so the options file is found whatever folder the process starts in.
            _configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DefaultData\\SwitchOptions.xml");
        }
        #endregion


        void _subscriptionService_VideoSwitchChangedEvent(int eventId, VideoSwitchInfo switchInfo)
        {
            // A change received from RALVIDOR only updates the local selection. It is not published
            // again, so it is not echoed back. Changes for other events are ignored.
            if (_eventManagerModel.CurrentEvent != null && eventId == _eventManagerModel.CurrentEvent.EventId)
            {
                NewVideoSwitch(switchInfo);
            }
        }


        /// <summary>
        /// Matches by SwitchNumber, not by reference, and makes the model's own option instance
        /// current. If no option matches, all are cleared and CurrentVideoSwitch keeps its old
        /// value; if several share the number, all are selected and the last one becomes current.
        /// </summary>
        public void SetSelectedVideoSwitch(VideoSwitchInfo videoSwitch)
        {
            foreach (VideoSwitchInfo switchInfo in _eventManagerModel.VideoSwitchOptions)
            {
                if (videoSwitch.SwitchNumber == switchInfo.SwitchNumber)
                {
                    switchInfo.IsSelected = true;
                    _eventManagerModel.CurrentVideoSwitch = switchInfo;                    
                }
                else
                {
                    switchInfo.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Flags options the same way as SetSelectedVideoSwitch, but always stores the passed
        /// instance as CurrentVideoSwitch, even when no option has its SwitchNumber.
        /// </summary>
        public void NewVideoSwitch(VideoSwitchInfo videoSwitch)
        {

            for (int index = 0; index < _eventManagerModel.VideoSwitchOptions.Count;index++)
            {
                if (_eventManagerModel.VideoSwitchOptions[index].SwitchNumber == videoSwitch.SwitchNumber)
                {
                    _eventManagerModel.VideoSwitchOptions[index].IsSelected = true;
                }
                else
                {
                    _eventManagerModel.VideoSwitchOptions[index].IsSelected = false;
                }
            }
            _eventManagerModel.CurrentVideoSwitch = videoSwitch;
        }

        public void Close()
        {
            
        }


        public void Initialize()
        {
            // A subscription failure is only logged, so the options still load and local switching
            // still works without RALVIDOR.
            SubscribeToRALVIDOR();
           
            
            // Assigns a new collection instead of filling the old one, so anything still holding
            // the previous VideoSwitchOptions instance does not see these options.
            _eventManagerModel.VideoSwitchOptions = 
                    _configPath.DeSerializeObject<ObservableCollection<VideoSwitchInfo>>();
        }

        public void SwitchVideo(VideoSwitchInfo videoSwitch)
        {
            // Publishes to RALVIDOR first, then inside the application, then marks the selection.
            // CurrentEvent must be set.
            _publishService.VideoSwitchChanged(_eventManagerModel.CurrentEvent.EventId, videoSwitch);
            // Passes the caller's instance to the aggregator, while the selection step below
            // resolves to the model's instance with the same SwitchNumber.
            _eventAggregator.GetEvent<VideoSwitchEvent>().Publish(videoSwitch);

            SetSelectedVideoSwitch(videoSwitch);            
        }

        /// <summary>
        /// Switches to the first option with this number; an unknown number publishes nothing and
        /// leaves the selection unchanged.
        /// </summary>
        public void SwitchVideo(int switchNumber)
        {
            foreach (VideoSwitchInfo switchInfo in _eventManagerModel.VideoSwitchOptions)
            {
                if (switchNumber == switchInfo.SwitchNumber)
                {
                    SwitchVideo(switchInfo);
                    break;
                }
            }
        }

        public IVideoSwitcherView VideoSwitchView
        {
            get
            {
                return _videoSwitcherView;
            }
            set
            {
                _videoSwitcherView = value;
            }
        }

        /// <summary>
        /// Returns true only when Subscribe reports success, and the handler is attached only in
        /// that case, so a failed subscription leaves remote changes unheard. An exception from
        /// Initialize or Subscribe is logged as a high-priority warning and the method returns
        /// false.
        /// </summary>
        private bool SubscribeToRALVIDOR()
        {
            bool result = false;
            try
            {
                _subscriptionService.Initialize();

                result = _subscriptionService.Subscribe("VideoSwitchChanged");

                if (result == true)
                {
                    _subscriptionService.VideoSwitchChangedEvent += 
                                new RALVIDORSubscribeService.OnVideoSwitchChanged(_subscriptionService_VideoSwitchChangedEvent);
                }
            }
            catch (Exception ex)
            {
                _logger.Log("Unable to connect to RALVIDOR " + ex.Message, Category.Warn, Priority.High);
            }

            return result;
        }
    }
}
