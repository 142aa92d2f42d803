/*
 * Builds the event database connection string on every read by filling the configured template
 * with the currently active event code. That code comes from a system data service created through
 * a factory and released after each read. The constructor only stores its dependencies, and
 * disposal does no work.
 */
using Autofac.Features.OwnedInstances;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Configuration;

namespace RALVIDOR.DataRepository
{
    public class EventDbConnectionStringProvider : IEventDbConnectionStringProvider, IDisposable
    {

        #region Private Attributes
        private ILogger logger;
        protected ISettingsDataService settingsService;
        
        /// <summary>
        /// Each call yields an Owned wrapper, so every read gets its own service instance, which
        /// the using block then disposes.
        /// </summary>
        private Func<Owned<ISystemBaseDataService>> systemServiceFactory;

        #endregion

        public EventDbConnectionStringProvider(
            Func<Owned<ISystemBaseDataService>> systemServiceFactoryParam,
            ISettingsWithNotifyDataService settingsServiceParam,
            ILogger<EventDbConnectionStringProvider> loggerParam)
        {
            systemServiceFactory = systemServiceFactoryParam;
            settingsService = settingsServiceParam;
            logger = loggerParam;
        }

        /// <summary>
        /// Connection String from Configuration File
        /// </summary>
        public string ConnectionString
        {
            get
            {
                string connectionString = null;

                // Because a new service is fetched per read and nothing is cached, a change of
                // active event shows up on the next read.
                using ( Owned<ISystemBaseDataService> systemBaseDataServiceOwned = systemServiceFactory())
                {
                    // The event code fills the template's {0}: "Database=Evt_{0}" with code "ABC"
                    // gives "Database=Evt_ABC". A missing "SELVIBEXDbEventContext" entry throws here.
                    connectionString = string.Format(ConfigurationManager.ConnectionStrings["SELVIBEXDbEventContext"].ConnectionString, systemBaseDataServiceOwned.Value.CurrentlyActiveEventCode);
                }

                return connectionString;
            }
        }

        #region dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer and Dispose both route to the empty virtual Dispose(bool), so any cleanup
        /// is left to a subclass override.
        /// </summary>
        ~EventDbConnectionStringProvider() => Dispose(false);

        protected virtual void Dispose(bool disposing) { }

        #endregion dispose

    }
}
