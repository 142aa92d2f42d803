/*
 * Carries a free-text message through video switch number 4 of the publish and subscribe services.
 * SendMessage and ClearMessage publish for the model's current event. After Initialize subscribes,
 * incoming changes for switch 4 and the current event are written to the view's Message.
 */
using System;
using RALVIDOR.Match.Module.Views;
using Microsoft.Practices.Composite.Logging;
using RALVIDOR.Contract.Service;
using RALVIDOR.Infrastructure.Services;
using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Controllers
{
    public class MessageController : IMessageController
    {
        private IMessageView _view;
        private IFMSPublishService _publishService;
        private IFMSSubscribeService _subscribeService;
        private ILoggerFacade _logger;
        private EventManagerPresentationModel _eventManagerModel;
        
        public MessageController(IMessageView view, ILoggerFacade logger, IFMSPublishService publishService, IFMSSubscribeService subscribeService, EventManagerPresentationModel eventManagerModel)
        {
            _view = view;
            _view.Controller = this;
            _logger = logger;
            _publishService = publishService;
            _subscribeService = subscribeService;
            _eventManagerModel = eventManagerModel;
        }

        public void SendMessage(String message)
        {
            // Switch number 4 must match the filter in the subscription handler, or messages sent
            // here would not be shown by the views of other subscribers.
            VideoSwitchInfo messageObject = new VideoSwitchInfo(4, message);
            _publishService.VideoSwitchChanged(_eventManagerModel.CurrentEvent.EventId,messageObject);
        }

        /// <summary>
        /// Method to close the module
        /// </summary>
        public void Close()
        {
        }

        public void Initialize()
        {
            // Registers for the VideoSwitchChanged channel, then attaches the handler that
            // receives its changes.
            _subscribeService.Subscribe("VideoSwitchChanged");
            _subscribeService.VideoSwitchChangedEvent += new RALVIDORSubscribeService.OnVideoSwitchChanged(_subscribeService_VideoSwitchChangedEvent);
        }

        /// <summary>
        /// Changes for other switch numbers are ignored, and only a message for the current event
        /// updates this view.
        /// </summary>
        private void _subscribeService_VideoSwitchChangedEvent(int eventId, VideoSwitchInfo switchInfo)
        {
            // CurrentEvent is checked for null before its EventId is read. SendMessage and
            // ClearMessage read it unchecked and need a current event.
            if (switchInfo.SwitchNumber == 4 && _eventManagerModel.CurrentEvent != null && eventId == _eventManagerModel.CurrentEvent.EventId)
            {
                View.Message = switchInfo.Message;
            }
        }

        /// <summary>
        /// The presenter view
        /// </summary>
        public IMessageView View
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
            }
        }

        public void ClearMessage()
        {
            // Clears the local view at once and publishes an empty message on switch 4, so the
            // subscription handler of any instance for the same event also shows an empty message.
            VideoSwitchInfo messageObject = new VideoSwitchInfo(4, "");
            View.Message = "";
            _publishService.VideoSwitchChanged(_eventManagerModel.CurrentEvent.EventId, messageObject);
        }
        
    }
}
