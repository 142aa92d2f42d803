/*
 * Implements the WPA kiosk data contract two ways: a remote service that only supplies its API
 * route prefix, and a local service that answers from repositories. The local key lookup checks,
 * in order, for an active event, a repository-wide key check and a matching PIN, then fetches the
 * keys and rechecks them before reporting success.
 */
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;

using Newtonsoft.Json;

using Autofac;


namespace RALVIDOR.DataService
{
    public partial class WPAKioskRemoteDataService : EventBaseRemoteDataService, IWPAKioskDataService
    {
        protected override String API_PREFIX { get { return "api/v1.0/WPAKiosk"; } }

        public WPAKioskRemoteDataService(Uri proxyUriParam, ILogger<WPAKioskRemoteDataService> loggerParam) : base(proxyUriParam, loggerParam)
        {
        }
    }

    public class WPAKioskLocalDataService : EventBaseLocalDataService, IWPAKioskDataService
    {
        /// <summary>
        /// Kept under its kiosk-specific type so the kiosk queries can be called.
        /// </summary>
        private IWPAKioskRepository repository;
        public WPAKioskLocalDataService(ISystemBaseRepository systemRepositoryParam, IWPAKioskRepository repositoryParam,  ILifetimeScope parentScopeParam, ILogger<WPAKioskLocalDataService> loggerParam) : base(systemRepositoryParam, repositoryParam, parentScopeParam, loggerParam)
        {
            repository = repositoryParam;
        }

        public WPAKioskResult GetWpaKeysForCurrentEvent(String pin)
        {
            WPAKioskResult returnObj = new WPAKioskResult();

            if (!systemRepository.CurrentlyActiveEvent)
            {
                returnObj.Success = false;
                returnObj.ErrorMessage = "No Active Event";
                return returnObj;
            }

            // Set before the later checks so their failures still carry the event name.
            returnObj.EventName = systemRepository.CurrentlyActiveEventName;

            // Read here but compared only after the key check, so a wrong PIN still gets the
            // missing-keys error first.
            var currentPin = systemRepository.CurrentlyActiveEventPIN;
            if (!repository.VerifyAllCompetingTeamsHaveWpaKeys())
            {
                returnObj.Success = false;
                returnObj.ErrorMessage = "One of more Teams are missing WPA Keys";
                return returnObj;
            }

            // Case-insensitive via ToUpper; "abc12" matches "ABC12", while a null or empty pin is
            // always rejected.
            if (String.IsNullOrEmpty(pin) || pin.ToUpper() != currentPin.ToUpper())
            {
                returnObj.Success = false;
                returnObj.ErrorMessage = "Incorrect Event PIN for " + returnObj.EventName;
                return returnObj;
            }

            returnObj.TeamKeys = repository.GetActiveEventAllWPAKeys();

            // Any null key clears TeamKeys so no partial list goes out; an empty list counts as
            // success.
            if (returnObj.TeamKeys.Any(x => x.WPAKey == null))
            {
                returnObj.TeamKeys = null;
                returnObj.ErrorMessage = "One or more teams are missing WPA keys";
                returnObj.Success = false;
            }
            else
            {
                returnObj.Success = true;
            }

            return returnObj;
                
        }

        public WPAKioskEventListings GetEventList()
        {
            return repository.GetEventListings();
        }
    }
}
