/*
 * Implements the Azure central database connection-string provider contract, keeping an injected
 * logger and following the standard dispose pattern with a finalizer fallback.
 */
using Autofac.Extras.NLog;
using RALVIDOR.DataModel.Interfaces;
using System;

namespace RALVIDOR.Contract
{
	public class AzureCentralDbConnectionStringProvider : IAzureCentralDbConnectionStringProvider
	{
		private ILogger logger;

		#region Constructor
		public AzureCentralDbConnectionStringProvider(ILogger loggerParam)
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

			// Suppressing finalization after the explicit Dispose(true) stops the finalizer from
			// running Dispose(false) again for this instance.
			GC.SuppressFinalize(this);
		}


		~AzureCentralDbConnectionStringProvider()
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
