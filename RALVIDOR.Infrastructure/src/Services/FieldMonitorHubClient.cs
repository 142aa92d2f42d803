/*
 * Pushes field monitor, robot version, match status and schedule updates to the "fieldMonitorHub"
 * hub through the Hub and logger members inherited from HubClient. Each method invokes one hub
 * method by a camelCase name, while FTAAppHubClient sends PascalCase names such as
 * "MatchStatusInfoChanged". No method returns data or lets an exception escape: failures are
 * logged at Error level, except schedule updates, which log at Info.
 */
using Autofac.Extras.NLog;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Contract.Services;
using System;
using System.Collections.Generic;

namespace RALVIDOR.Infrastructure.Services
{
    public class FieldMonitorHubClient : HubClient, IFieldMonitorHubClient
    {
        public FieldMonitorHubClient(ILogger loggerParam) : base(loggerParam)
        {
        }

        protected override string HubName
        {
            get { return "fieldMonitorHub"; }
        }

        public void MatchStatusInfoChanged(MatchStatusInfo matchStatusInfoChangedParam)
        {
            try
            {
                Hub.Invoke("matchStatusInfoChanged", matchStatusInfoChangedParam);
            }
            catch (Exception ex)
            {
                logger.Error("MatchStatusInfoChanged invoke exception {0}", ex);
            }
        }

        public void FieldMonitorDataChanged(IList<FieldMonitorData> dataParam)
        {
            // A null list is dropped without invoking the hub and without a log entry. An empty
            // list is still sent.
            if (dataParam == null)
            {
                return;
            }

            try
            {
                Hub.Invoke("fieldMonitorDataChanged", dataParam);
            }
            catch (Exception ex)
            {
                logger.Error("FieldMonitorDataChanged invoke exception {0}", ex);
            }
        }

        public void RobotVersionDataChanged(RobotVersionData dataParam)
        {
            // The same null guard applies here: null version data produces neither a call nor a
            // log line.
            if (dataParam == null)
            {
                return;
            }

            try
            {
                Hub.Invoke("robotVersionDataChanged", dataParam);
            }
            catch (Exception ex)
            {
                logger.Error("RobotVersionDataChanged invoke exception {0}", ex);
            }
        }

        public void ScheduleAheadBehindChanged(string aheadBehindParam)
        {
            try
            {
                // This method has no null guard, so a null string is passed to the hub unchanged.
                Hub.Invoke("scheduleAheadBehindChanged", aheadBehindParam);
            }
            catch (Exception ex)
            {
                logger.Info("ScheduleAheadBehindChanged invoke exception {0}", ex);
            }
        }
    }
}
