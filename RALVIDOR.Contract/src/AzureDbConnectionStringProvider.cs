/*
 * Implements the Azure database connection-string provider contract, storing the logger supplied
 * by the container and using the dispose pattern shared with the other providers.
 */
using Autofac.Extras.NLog;
using RALVIDOR.DataModel.Interfaces;
using System;

namespace RALVIDOR.Contract
{
	public class AzureDbConnectionStringProvider : IAzureDbConnectionStringProvider
	{
		private ILogger logger;

		#region Constructor
		public AzureDbConnectionStringProvider(ILogger loggerParam)
		{
			logger = loggerParam;
		}
		#endregion


		#region Properties
		public string ConnectionString
		{
			get
			{
				string output = null;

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


		~AzureDbConnectionStringProvider()
		{
			Dispose(false);
		}

		/// <summary>
		/// Called with true from Dispose and with false from the finalizer; only the true path may
		/// touch managed objects.
		/// </summary>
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
