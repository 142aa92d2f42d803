/*
 * Sends calls by name to the "ftaAppHub" hub through the Hub and logger members inherited from
 * HubClient. One method reads a nullable timestamp by blocking on the result of the invocation,
 * and two push note and match status changes with no reply used. Each catches any exception and
 * logs it at Info level, so a hub failure never reaches the caller.
 */
using Autofac.Extras.NLog;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Contract.Services;
using System;

namespace RALVIDOR.Infrastructure.Services
{
    public class FTAAppHubClient : HubClient, IFTAAppHubClient
    {
        public FTAAppHubClient(ILogger loggerParam) : base(loggerParam)
        {
        }

        protected override string HubName
        {
            get { return "ftaAppHub"; }
        }

        public DateTime? GetPreviousTimeStamp()
        {
            DateTime? timeStamp = null;

            try
            {
                // Blocks the caller until the reply arrives. If this throws, timeStamp stays null,
                // so a null return can mean either no stored value or a failed call.
                timeStamp = Hub.Invoke<DateTime?>("GetPreviousTimeStamp").Result;
            }
            catch (Exception ex)
            {
                logger.Info("GetPreviousTimeStamp invoke exception {0}", ex);
            }

            return timeStamp;
        }

        public void NoteChanged(EventNoteChange data)
        {
            try
            {
                Hub.Invoke("NoteChanged", data);
            }
            catch (Exception ex)
            {
                logger.Info("NoteChanged invoke exception {0}", ex);
            }
        }

        public void MatchStatusInfoChanged(MatchStatusInfo param)
        {
            try
            {
                Hub.Invoke("MatchStatusInfoChanged", param);
            }
            catch (Exception ex)
            {
                logger.Info("MatchStatusInfoChanged invoke exception {0}", ex);
            }
        }
    }
}
