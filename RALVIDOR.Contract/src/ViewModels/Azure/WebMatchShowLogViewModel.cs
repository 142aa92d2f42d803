/*
 * Holds match and team identification values alongside an array of owned log detail items, and
 * takes responsibility for releasing them: Dispose(true) disposes every element, while the
 * finalizer path leaves them alone.
 */
using Autofac.Features.OwnedInstances;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces.Azure.ViewItems;
using System;

namespace RALVIDOR.Contract.ViewModels.Azure
{
	public class WebMatchShowLogViewModel : IDisposable
	{
		#region Properties
		public int Season { get; set; }
		public string EventCode { get; set; }
		public Guid RALVIDORMatchId { get; set; }
		public int MatchNumber { get; set; }
		public int PlayNumber { get; set; }
		public int TeamNumber { get; set; }
		public AllianceType Alliance { get; set; }
		public StationType Station { get; set; }
		public TournamentLevel Level { get; set; }

		public Owned<IWebMatchShowLogViewItem>[] LogDetails { get; set; }
		#endregion


		#region Dispose
		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}


		~WebMatchShowLogViewModel()
		{
			Dispose(false);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				//Free managed resources

				if (LogDetails != null)
				{
					// A null array is skipped, but a null element inside it would throw during the
					// loop.
					foreach (var logDetail in LogDetails)
					{
						logDetail.Dispose();
					}
				}
			}
		}
		#endregion
	}
}
