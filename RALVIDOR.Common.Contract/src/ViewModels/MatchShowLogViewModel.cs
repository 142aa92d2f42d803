/*
 * Describes one team's position in a match together with its log detail items, each held in an
 * Autofac Owned wrapper. Disposing the view model disposes every wrapper, which releases the item
 * and its lifetime scope, so the model must be disposed once the items are no longer used.
 */
using Autofac.Features.OwnedInstances;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using RALVIDOR.DataModel.TablesV1;
using System;

namespace RALVIDOR.Common.Contract.ViewModels
{
    public class MatchShowLogViewModel : IDisposable
    {
        public Guid RALVIDORMatchId { get; set; }
        public int MatchNumber { get; set; }
        public int PlayNumber { get; set; }
        public int? TeamNumber { get; set; }
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }
        public TournamentLevel Level { get; set; }

        public Owned<IFieldServerWebMatchShowLogViewItem>[] LogDetails { get; set; }



        #region "IDisposable Support"
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer passes false and so leaves LogDetails alone; the wrappers are released
        /// only by an explicit Dispose.
        /// </summary>
        ~MatchShowLogViewModel()
        {
            Dispose(false);
        }

        // IDisposable
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (LogDetails != null)
                {
                    foreach (Owned<IFieldServerWebMatchShowLogViewItem> ownedDetail in LogDetails)
                    {
                        ownedDetail.Dispose();
                    }
                }
            }
        }
        #endregion
    }
}
