/*
 * Builds the event database connection string on each read by formatting a configured template
 * with the currently active event code. The system service supplying that code is resolved per
 * read as an owned instance, so nothing is held between reads.
 */
using Autofac.Extras.NLog;
using Autofac.Features.OwnedInstances;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.Interfaces;
using System;
using System.Configuration;

namespace RALVIDOR.Contract
{
	public class EventDbConnectionStringProvider : IEventDbConnectionStringProvider
	{
		private ILogger logger;
		protected ISettingsDataService settingsService;
		private Func<Owned<ISystemBaseDataService>> systemServiceFactory;

		#region Constructor
		public EventDbConnectionStringProvider(Func<Owned<ISystemBaseDataService>> systemServiceFactoryParam, ISettingsDataService settingsServiceParam, ILogger loggerParam)
		{
			systemServiceFactory = systemServiceFactoryParam;
			settingsService = settingsServiceParam;
			logger = loggerParam;
		}
		#endregion


		#region Properties
		public string ConnectionString
		{
			get
			{
				string output = null;

				// Disposing the Owned wrapper ends the lifetime scope of the service resolved for
				// this read.
				using (var systemServiceOwned = systemServiceFactory())
				{
					// Only placeholder {0} can be used in the configured template, and it is
					// filled with the event code; a missing config entry makes this line throw
					// NullReferenceException.
					output = string.Format(ConfigurationManager.ConnectionStrings["SELVIBEXDbEventContext"].ConnectionString, systemServiceOwned.Value.CurrentlyActiveEventCode);
				}

				return output;
			}
		}
		#endregion


		#region Dispose
		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}


		~EventDbConnectionStringProvider()
		{
			Dispose(false);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				//Free managed resources
			}
		}
		#endregion
	}
}
