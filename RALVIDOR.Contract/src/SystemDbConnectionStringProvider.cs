/*
 * Reads the system database connection string from the application configuration once, at
 * construction, and exposes it unchanged for the object's lifetime.
 */
using RALVIDOR.DataModel.Interfaces;
using System;
using System.Configuration;

namespace RALVIDOR.Contract
{
	public class SystemDbConnectionStringProvider : ISystemDbConnectionStringProvider
	{
		#region Constructor
		public SystemDbConnectionStringProvider()
		{
			// Read eagerly, so a missing configuration entry throws NullReferenceException when
			// the provider is constructed rather than on first use.
			ConnectionString = ConfigurationManager.ConnectionStrings["SELVIBEXDbSystemContext"].ConnectionString;
		}
		#endregion


		#region Properties
		public string ConnectionString { get; private set; }
		#endregion


		#region Dispose
		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}


		~SystemDbConnectionStringProvider()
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
