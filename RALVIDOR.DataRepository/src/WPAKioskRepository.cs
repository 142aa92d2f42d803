/*
 * Serves data to a WPA kiosk: it exports each participant's team number and WPA key for the
 * currently active event, and lists public events with their tournament details. Each method opens
 * a fresh context from an inherited factory, copies rows into plain export objects inside the
 * using block, and returns them once the context is disposed.
 */
using Autofac;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel;
using RALVIDOR.DataModel.TablesV1;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.DataRepository
{
    public class WPAKioskRepository : EventBaseRepository, IWPAKioskRepository
    {
        #region Constructor
        /// <summary>
        /// All dependencies go to the base repository, which holds the context factories and the
        /// system repository these methods use.
        /// </summary>
        public WPAKioskRepository(ISystemBaseRepository systemRepositoryParam, Func<IFRCDbSystemContext> systemContextFactoryParam, Func<IFRCDbEventContext> eventContextFactoryParam, ILifetimeScope scopeParam, ILogger<WPAKioskRepository> loggerParam):base(systemRepositoryParam, systemContextFactoryParam, eventContextFactoryParam, scopeParam, loggerParam)
        {

        }
        #endregion

        #region GetActiveEventAllWPAKeys
        public List<WPAKeyExport> GetActiveEventAllWPAKeys()
        {
            List<WPAKeyExport> results = new List<WPAKeyExport>();
            using (IFRCDbEventContext dataContext = eventContextFactory())
            {
                // The filter reads CurrentlyActiveRALVIDOREventId from systemRepository inside the
                // expression tree, so the value is taken when the query runs, and the reader stays
                // open while the loop body calls GetTeamNumber per participant.
                foreach (EventParticipant eventPart in dataContext.EventParticipants.Where(x => x.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId))
                {
                    // Team numbers are looked up one participant at a time through the system
                    // repository rather than joined into the query.
                    results.Add(new WPAKeyExport()
                    {
                        TeamNumber = systemRepository.GetTeamNumber(eventPart.RALVIDORTeamId).Value,
                        WPAKey = eventPart.WPAKey
                    });
                }
            }
            
            return results;
        }
        #endregion
        #region GetEventListings
        public WPAKioskEventListings GetEventListings()
        {
            List<WPAKioskEventListing> listings = new List<WPAKioskEventListing>();

            using (IFRCDbSystemContext dataContext = systemContextFactory())
            {
                // Include brings each Tournament in the same query, so TournamentCode and
                // TournamentType are present without further loads. Ordering is by week, then
                // name: week 1 "Alpha", week 1 "Beta", then week 2 "Aardvark".
                foreach (FIRSTEvent fEvent in dataContext.FIRSTEvents.Where(e=>e.IsPublic).Include(y=>y.Tournament).OrderBy(x=>x.WeekNumber).ThenBy(x=>x.EventName))
                {
                    listings.Add(new WPAKioskEventListing() {Week = fEvent.WeekNumber, EventCode = fEvent.Tournament.TournamentCode,  Description = fEvent.EventName, StartDate = fEvent.StartDate, EndDate = fEvent.EndDate, TournamentType = fEvent.Tournament.TournamentType });
                }
            }

            // Count is taken from the same list, so it always equals the number of entries in
            // EventList.
            return new WPAKioskEventListings() { Count = listings.Count, EventList = listings };
        }
        #endregion
    }
}
