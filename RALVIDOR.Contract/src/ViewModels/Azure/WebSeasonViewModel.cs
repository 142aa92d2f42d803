/*
 * Holds a season, an optional tournament level and an array of owned event items, and releases
 * those items when disposed through the standard dispose pattern.
 */
using Autofac.Features.OwnedInstances;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces.Azure.ViewItems;
using System;

namespace RALVIDOR.Contract.ViewModels.Azure
{
	public class WebSeasonViewModel : IWebSeasonViewModel
	{
		#region Properties
		public int Season { get; set; }
		public TournamentLevel? Level { get; set; }

		public Owned<IWebEventViewItem>[] Events { get; set; }
		#endregion


		#region Dispose
		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}


		~WebSeasonViewModel()
		{
			Dispose(false);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Owned events are released only on explicit disposal, not from the finalizer.
			if (disposing)
			{
				//Free managed resources
				if (Events != null)
				{
					foreach (var singleEvent in Events)
					{
						singleEvent.Dispose();
					}
				}
			}
		}
		#endregion
	}
}
