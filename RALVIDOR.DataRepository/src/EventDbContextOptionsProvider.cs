using Autofac;
using Autofac.Features.OwnedInstances;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Configuration;

namespace RALVIDOR.DataRepository
{
	/// <summary>
	/// Provides the database context options for the currently active event
	/// </summary>
	public class EventDbContextOptionsProvider : IEventDbContextOptionsProvider, IDisposable
	{
		private ILogger logger;

		private Func<Owned<ISystemBaseDataService>> systemServiceFactory;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="systemServiceFactoryParam"></param>
		/// <param name="loggerParam"></param>
		public EventDbContextOptionsProvider(
			Func<Owned<ISystemBaseDataService>> systemServiceFactoryParam,
			ILogger<EventDbContextOptionsProvider> loggerParam)
		{
			systemServiceFactory = systemServiceFactoryParam;
			logger = loggerParam;
		}

		public DbContextOptions ContextOptions
		{
			get
			{
				DbContextOptions result = null;
				// Each read resolves a new service and disposes it before returning, so the active
				// event is looked up on every access and the options are never cached.
				using (Owned<ISystemBaseDataService> systemServiceOwned = systemServiceFactory())
				{
					var optionsBuilder = new DbContextOptionsBuilder();
					// Without a "SELVIBEXDbEventContext" entry the indexer returns null, and this line
					// throws NullReferenceException.
					var selectedConnectionStr = ConfigurationManager.ConnectionStrings["SELVIBEXDbEventContext"].ConnectionString;
					// The configured template must contain a {0} placeholder for the event code;
					// stray braces make string.Format throw FormatException.
					selectedConnectionStr = string.Format(selectedConnectionStr, systemServiceOwned.Value.CurrentlyActiveEventCode);
					logger.LogTrace("Using event database connection for event: " + systemServiceOwned.Value.CurrentlyActiveEventCode);
					optionsBuilder.UseSqlServer(selectedConnectionStr);
					result = optionsBuilder.Options;
				}
				return result;
			}
		}

		/// <summary>
		/// public implementation of Dispose pattern callable by consumers.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Finalizer of the Dispose pattern.
		/// </summary>
		~EventDbContextOptionsProvider()
		{
			Dispose(false);
		}

		/// <summary>
		/// protected implementation of Dispose pattern.
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
