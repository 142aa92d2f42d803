/*
 * Serves a settings page and small GET endpoints that read and write two values held by an
 * injected settings service: the video switch option and the background video message. Index
 * copies both values into a VideoSwitchModel for the view. Each other action sets or returns one
 * value, so reads show whatever the service currently holds.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using Microsoft.AspNetCore.Mvc;
using System;
using RALVIDOR.FieldServer.Web.Models;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.FieldServer.Web.Controllers
{
    public class VideoSwitchController : Controller
    {
        private ISettingsDataService systemDataService;
        private ILogger logger;

        public VideoSwitchController(ISettingsWithNotifyDataService systemDataServiceParam, ILogger<VideoSwitchController> loggerParam)
        {
            // The service arrives as the notifying variant but is kept as ISettingsDataService, so
            // only that interface's members are used here.
            this.systemDataService = systemDataServiceParam;
            this.logger = loggerParam;
        }

        [Route("VideoSwitch", Order = 0)]
        [Route("VideoSwitch/Index", Order = 1)]
        public ActionResult Index()
        {
            this.logger.LogDebug("Index");

            VideoSwitchModel videoSwitchModel = new VideoSwitchModel();
            //set data in model
            videoSwitchModel.Option = systemDataService.VideoSwitchOption;
            videoSwitchModel.Message = systemDataService.BackgroundVideoMessage;
            return View(videoSwitchModel);
        }

        [HttpGet]
        [Route("VideoSwitch/optionchanged")]
        public EmptyResult OptionChanged(int optionParam)
        {
            this.logger.LogDebug("VideoSwitchChanged");

            // Values equal to Countdown, BackgroundSrcVideo or BackgroundDestinationVideo are not
            // stored. Any other integer is cast and written, and the response is empty either way.
            if (optionParam != (int)VideoSwitchOptions.Countdown && optionParam != (int)VideoSwitchOptions.BackgroundSrcVideo && optionParam != (int)VideoSwitchOptions.BackgroundDestinationVideo)
            {
                systemDataService.VideoSwitchOption = (VideoSwitchOptions)optionParam;
            }

            return new EmptyResult();
        }

        [HttpGet]
        [Route("VideoSwitch/messagechanged")]
        public EmptyResult MessageChanged(string msgParam)
        {
            this.logger.LogDebug("MessageChanged");

            systemDataService.BackgroundVideoMessage = msgParam;

            return new EmptyResult();
        }

        [HttpGet]
        [Route("VideoSwitch/getbackgroundvideomessage")]
        public string GetBackgroundVideoMessage()
        {
            this.logger.LogDebug("GetBackgroundVideoMessage");

            return systemDataService.BackgroundVideoMessage;
        }

        [HttpGet]
        [Route("VideoSwitch/getvideoswitchoption")]
        public int GetVideoSwitchOption()
        {
            this.logger.LogDebug("GetVideoSwitchOption");

            // The option is returned as the enum's underlying integer, the same form that
            // OptionChanged accepts.
            return (int)systemDataService.VideoSwitchOption;
        }


    }
}
