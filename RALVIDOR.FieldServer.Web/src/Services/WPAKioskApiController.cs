using System.Net;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;

namespace RALVIDOR.FieldServer.Web.Services
{
    // API Controller for WPAKioskController
    //    - inherit the EventBaseApiController
    //    - set versioning and name space routing for CRUD methods
    //
    [Route("api/v{version:restApiVersionRange(1.0,1.0)}/WPAKiosk")]
    public class WPAKioskApiController : EventBaseApiController
    {
        /// <summary>
        /// Kept separately from the base class so the Get methods can build a kiosk data service
        /// for the current field type and primary field address on each request.
        /// </summary>
        private Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, IWPAKioskDataService> dataServiceFactory;

        public WPAKioskApiController(
          Func<FieldTypes, Uri, Microsoft.AspNetCore.Http.HttpRequest, IWPAKioskDataService> dataServiceFactoryParam,
          ISettingsWithNotifyDataService systemBaseDataServiceParam,
          IOptions<Configuration.AppSettings> appSettingsParam,
          ILogger<WPAKioskApiController> loggerParam) : base(dataServiceFactoryParam, systemBaseDataServiceParam, appSettingsParam, loggerParam)
        {
            this.dataServiceFactory = dataServiceFactoryParam;
        }

        #region Get methods

        // This gets event data to upload to the WPA
        [HttpGet]
        [Route("download/{pin?}")]
        [Route("download")]
        public IActionResult GetWpaKeysForCurrentEvent(string pin)
        {
            // The null assignment is always overwritten on the next line.
            IActionResult ret = null;
            // A new data service is built per call from the field type, primary field address and
            // current request. The result is always returned with 200, so a null or empty result
            // reaches the kiosk as a 200 body.
            ret = new ObjectResult(dataServiceFactory(fieldType, primaryFieldUri, Request).GetWpaKeysForCurrentEvent(pin)) { StatusCode = (int)HttpStatusCode.OK };
            return ret;
        }

        // This gets list of events to choose from to download instead of automatically getting the current event
        [HttpGet]
        [Route("eventlist")]
        public IActionResult GetEventList()
        {
            IActionResult ret = null;
            // Always answers 200 with whatever list the service returns, including an empty one.
            ret = new ObjectResult(dataServiceFactory(fieldType, primaryFieldUri, Request).GetEventList()) { StatusCode = (int)HttpStatusCode.OK };
            return ret;
        }

        #endregion
    }
}
