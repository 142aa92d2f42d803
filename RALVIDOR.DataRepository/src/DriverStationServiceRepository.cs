/*
 * Writes driver-station data for the active event into the event database: per-station match logs
 * and a team's WPA key status. UpdateMatchStationLogs looks up the match, then for each incoming
 * log finds that station's status row, builds a new log row from it, serializes each log payload
 * to bytes, and saves all rows in one transaction. UpdateWPAKeyStatus maps a team number to its id
 * through the system repository and updates that team's participant row in the currently active
 * event. Each method opens and disposes its own event context.
 */
using System;
using System.Linq;
using RALVIDOR.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataContext.Interfaces;
using RALVIDOR.DataModel.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.DataRepository
{
    /// <summary>
    /// All dependencies go straight to EventBaseRepository, the source of the eventContextFactory,
    /// systemRepository and logger members used below.
    /// </summary>
    public class DriverStationServiceRepository : EventBaseRepository, IDriverStationServiceRepository
    {
        public DriverStationServiceRepository(ISystemBaseRepository systemRepositoryParam, Func<IFRCDbSystemContext> systemContextFactoryParam, Func<IFRCDbEventContext> eventContextFactoryParam, Autofac.ILifetimeScope scopeParam, Microsoft.Extensions.Logging.ILogger<DriverStationServiceRepository> loggerParam) : base(systemRepositoryParam, systemContextFactoryParam, eventContextFactoryParam, scopeParam, loggerParam)
        {
        }

        /// <summary>
        /// Adds one MatchStationLog row for each entry in logParams that has a matching station
        /// status. If no match has matchIdParam, the call returns without writing anything. An
        /// empty array commits an empty transaction.
        /// </summary>
        public void UpdateMatchStationLogs(Guid matchIdParam, IMatchStationLogData[] logParams)
        {
            using (var eventContext = eventContextFactory())
            {
                // SingleOrDefault throws if more than one match shares the id, and it runs before
                // any transaction is opened.
                var match = eventContext.Matches.SingleOrDefault(m => m.RALVIDORMatchId == matchIdParam);
                if (match != null)
                {
                    // All rows from one call are saved together: either every log row is stored
                    // or, after a rollback, none is.
                    using (var transaction = eventContext.Database.BeginTransaction())
                    {
                        try
                        {

                            foreach (IMatchStationLogData logData in logParams)
                            {
                                // An entry with no status row for this match, alliance and station
                                // is skipped. More than one such row makes SingleOrDefault throw,
                                // which rolls back the whole batch.
                                var mss = eventContext.MatchStationStatuses.SingleOrDefault(x => x.RALVIDORMatchId == match.RALVIDORMatchId
                                    && x.Alliance == logData.Alliance
                                    && x.Station == logData.Station);
                                // Identity fields are copied from the status row rather than from
                                // logData, so the saved team is whichever team that row holds for
                                // the station.
                                if (mss != null)
                                {
                                    //Construct new MatchLog entity
                                    MatchStationLog newMSL = new MatchStationLog()
                                    {
                                        RALVIDOREventId = mss.RALVIDOREventId,
                                        RALVIDORMatchId = mss.RALVIDORMatchId,
                                        RALVIDORTeamId = mss.RALVIDORTeamId,
                                        Alliance = mss.Alliance,
                                        Station = mss.Station,
                                    };

                                    // Each of the five payloads is serialized separately. A
                                    // failure is logged and leaves that column unset while the row
                                    // is still added, so one bad payload stops neither the others
                                    // nor the batch.
                                    if (logData.RobotUsageData != null)
                                    {
                                        try
                                        {
                                            newMSL.RobotUsageData = SerializationHelper.ToByteArray(logData.RobotUsageData);
                                        }
                                        catch (Exception ex)
                                        {
                                            logger.LogError("Error serializing RobotUsage[]", ex);
                                        }
                                    }
                                    else
                                    {
                                        newMSL.RobotUsageData = null;
                                    }


                                    if (logData.RobotVersionData != null)
                                    {
                                        try
                                        {
                                            newMSL.RobotVersionData = SerializationHelper.ToByteArray(logData.RobotVersionData);
                                        }
                                        catch (Exception ex)
                                        {
                                            logger.LogError("Error serializing RobotVersion[]", ex);
                                        }
                                    }
                                    else
                                    {
                                        newMSL.RobotVersionData = null;
                                    }


                                    if (logData.DSTimeStampedLogData != null)
                                    {
                                        try
                                        {
                                            newMSL.DSTimeStampedLogData = SerializationHelper.ToByteArray(logData.DSTimeStampedLogData);
                                        }
                                        catch (Exception ex)
                                        {
                                            logger.LogError("Error serializing DSTimeStampedLog[]", ex);
                                        }
                                    }
                                    else
                                    {
                                        newMSL.DSTimeStampedLogData = null;
                                    }


                                    if (logData.DSLogData != null)
                                    {
                                        try
                                        {
                                            newMSL.DSLogData = SerializationHelper.ToByteArray(logData.DSLogData);
                                        }
                                        catch (Exception ex)
                                        {
                                            logger.LogError("Error serializing DSLog[]", ex);
                                        }
                                    }
                                    else
                                    {
                                        newMSL.DSLogData = null;
                                    }


                                    if (logData.RALVIDORLogData != null)
                                    {
                                        try
                                        {
                                            newMSL.RALVIDORLogData = SerializationHelper.ToByteArray(logData.RALVIDORLogData);
                                        }
                                        catch (Exception ex)
                                        {
                                            logger.LogError("Error serializing RALVIDORLog[]", ex);
                                        }
                                    }
                                    else
                                    {
                                        newMSL.RALVIDORLogData = null;
                                    }


                                    // This only tracks the row; nothing reaches the database until
                                    // SaveChanges below.
                                    eventContext.MatchStationLogs.Add(newMSL);

                                }

                            }
                            // A single SaveChanges covers every added row before the commit. Any
                            // exception from the loop or the save rolls the transaction back and
                            // is rethrown to the caller after logging.
                            eventContext.SaveChanges();
                            transaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            transaction.Rollback();
                            logger.LogError(ex, "Error saving match station logs");
                            throw;
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Sets the WPA key status of a team in the currently active event. If the team number maps
        /// to Guid.Empty or the team is not a participant of that event, nothing changes.
        /// </summary>
        public void UpdateWPAKeyStatus(int teamNumberParam, WPAKeyStatusType statusParam)
        {
            Guid ralvidorTeamId;
            using (var eventContext = eventContextFactory())
            {
                // The id lookup goes through the system repository, not through this event
                // context.
                ralvidorTeamId = systemRepository.GetRALVIDORTeamId(teamNumberParam);
                if (ralvidorTeamId != Guid.Empty)
                {
                    var ep = eventContext.EventParticipants.FirstOrDefault(p => p.RALVIDOREventId == systemRepository.CurrentlyActiveRALVIDOREventId && p.RALVIDORTeamId == ralvidorTeamId);
                    if (ep != default(EventParticipant))
                    {
                        ep.WPAKeyStatus = statusParam;
                        // Audit fields mark the row as changed by this updater, with a UTC
                        // timestamp.
                        ep.ModifiedBy = "WPA Key Status Updater";
                        ep.ModifiedOn = DateTime.UtcNow;
                        eventContext.SaveChanges();
                    }
                }
            }
        }

    }
}
