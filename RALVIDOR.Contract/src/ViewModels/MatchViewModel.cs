using System;
using Autofac.Features.OwnedInstances;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces.ViewItems;

namespace RALVIDOR.Contract.ViewModels
{
    public class MatchViewModel : IDisposable
    {
        /// <summary>
        /// Level of match
        /// </summary>
        public TournamentLevel Level { get; set; }
        /// <summary>
        /// All matches for this round
        /// </summary>
        public Owned<IFieldServerWebMatchViewItem>[] Matches { get; set; }
        /// <summary>
        /// Dispose the object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Passes false, so the finalizer never touches Matches; owned items are released only by
        /// an explicit Dispose.
        /// </summary>
        ~MatchViewModel()
        {
            Dispose(false);
        }
        protected virtual void Dispose(bool disposing)
        {
            //If we are not disposng explicitly ignore this
            if (disposing)
            {
                //Release all items
                if ( Matches != null )
                {
                    foreach (var matchItem in Matches)
                    {
                        // Each Owned wrapper ends its own Autofac lifetime scope along with the
                        // match item.
                        matchItem.Dispose();
                    }
                }
            }
        }
    }
}
