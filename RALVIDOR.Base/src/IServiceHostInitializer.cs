using System;
using System.ServiceModel;

namespace RALVIDOR.Base
{
    /// <summary>
    /// Interface for initializing a service host
    /// </summary>
	public interface IServiceHostInitializer : IDisposable
	{
		/// <summary>
		/// Implementations are also IDisposable, so callers dispose the initializer when finished.
		/// </summary>
		ServiceHost Initialize();
	}
}
