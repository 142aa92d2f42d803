using System;
using Autofac.Features.OwnedInstances;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces.ViewItems;

namespace RALVIDOR.Contract.ViewModels
{
    public class MatchShowLogViewModel : IDisposable
    {
        /// <summary>
        /// ID of the match for this group of logs
        /// </summary>
        public Guid RALVIDORMatchId { get; set; }
        /// <summary>
        /// Match Number
        /// </summary>
        public int MatchNumber { get; set; }
        public int PlayNumber { get; set; }
        /// <summary>
        /// Optional team number, if not present all team numbers shown for match
        /// </summary>
        public int? TeamNumber { get; set; }
        /// <summary>
        /// Alliance this station is for
        /// </summary>
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }
        public TournamentLevel Level { get; set; }
        /// <summary>
        /// Match data
        /// </summary>
        public Owned<IFieldServerWebMatchShowLogViewItem>[] LogDetails { get; set; }
        /// <summary>
        /// Dispose the object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose has already released the owned items, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Passes false, so the finalizer never touches LogDetails; owned items are released only
        /// by an explicit Dispose call.
        /// </summary>
        ~MatchShowLogViewModel()
        {
            Dispose(false);
        }
        protected virtual void Dispose(bool disposing)
        {
            //If we are not disposng explicitly ignore this
            if (disposing)
            {
                //Release all items
                if (LogDetails!=null)
                {
                    // A null LogDetails array is skipped, so there is nothing to release.
                    foreach (var logItem in LogDetails)
                    {
                        // Disposing each Owned wrapper releases the item together with its Autofac
                        // lifetime scope.
                        logItem.Dispose();
                    }
                }
            }
        }
    }
}
