/*
 * Holds the matches of one tournament level as Autofac Owned items; Dispose releases each item's
 * lifetime scope, while the finalizer path disposes nothing.
 */
using Autofac.Features.OwnedInstances;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Interfaces.ViewItems;
using RALVIDOR.DataModel.TablesV1;
using System;

namespace RALVIDOR.Common.Contract.ViewModels
{
    public class MatchViewModel: IDisposable
    {
        public TournamentLevel Level { get; set; }

        public Owned<IFieldServerWebMatchViewItem>[] Matches { get; set; }

        #region "IDisposable Support"
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~MatchViewModel()
        {
            Dispose(false);
        }

        // IDisposable
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A null Matches array is skipped, but a null element inside it would throw when
                // its Dispose is called.
                if (Matches != null)
                {
                    foreach (Owned<IFieldServerWebMatchViewItem> ownedMatch in Matches)
                    {
                        ownedMatch.Dispose();
                    }
                }
            }
        }
        #endregion
    }
}
