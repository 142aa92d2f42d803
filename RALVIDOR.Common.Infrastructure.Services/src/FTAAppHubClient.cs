/*
 * A client for the hub named ftaAppHub, built on HubClient. Each method calls the server method of
 * the same name through the inherited Hub connection. Any exception is logged and then swallowed,
 * so callers never see a failure.
 */
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Contract.Services;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace RALVIDOR.Common.Infrastructure.Services
{
    public class FTAAppHubClient : HubClient, IFTAAppHubClient
    {
        public FTAAppHubClient(Uri clientUriParam, ILogger<FTAAppHubClient> loggerParam) : base(clientUriParam, loggerParam)
        {
        }

        public FTAAppHubClient(ILogger<FTAAppHubClient> loggerParam) : base(loggerParam)
        {
        }

        /// <summary>
        /// The inherited client code reads this name to pick the hub to connect to.
        /// </summary>
        protected override string HubName
        {
            get
            {
                return "ftaAppHub";
            }
        }

        public async Task<DateTime?> GetPreviousTimeStamp()
        {
            try
            {
                // The server may return null.
                return await Hub.InvokeAsync<DateTime?>("GetPreviousTimeStamp");
            }
            catch (Exception e)
            {
                logger.LogError(e, "GetPreviousTimeStamp");
                // A failure yields DateTime.MinValue, not null, so callers can tell a failed call
                // from a missing timestamp.
                return DateTime.MinValue;
            }
        }

        public async Task NoteChanged(EventNoteChange data)
        {
            try
            {
                // Nothing comes back from the server, so after a failure the only trace is the log
                // entry.
                await Hub.InvokeAsync("NoteChanged", data);
            }
            catch (Exception e)
            {
                logger.LogError(e, "NoteChanged");
            }
        }

        public async Task MatchStatusInfoChanged(MatchStatusInfo param)
        {
            try
            {
                await Hub.InvokeAsync("MatchStatusInfoChanged", param);
            }
            catch (Exception e)
            {
                logger.LogError(e, "MatchStatusInfoChanged");
            }
        }
    }
}
