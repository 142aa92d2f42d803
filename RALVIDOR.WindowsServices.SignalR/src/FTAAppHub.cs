/*
 * SignalR hub that relays note changes and match status updates from any caller to every connected
 * client, the caller included. Each note change is stamped under a static lock with the previous
 * change time and the current one. The timestamp is static because hub instances are created per
 * invocation and would otherwise lose it.
 */
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace RALVIDOR.WindowsServices.SignalR
{
    public class FTAAppHub : Hub<Contract.Interfaces.IFTAAppEvents>
    {    
        private readonly ILogger logger;
        public static string HubName { get { return "ftaAppHub"; } }

        static readonly object previousTimeStampLock = new object();
        /// <summary>
        /// Null until the first NoteChanged since the process started, so the first note sent
        /// carries a null PreviousTimeStamp.
        /// </summary>
        static DateTime? previousTimeStamp = null;

        public FTAAppHub(ILogger<FTAAppHub> loggerParam)
        {
            logger = loggerParam;
        }

        public async Task<DateTime> GetServerDateTime()
        {
            return await Task.Run(() => { return DateTime.UtcNow; });
        }

        public async Task<DateTime?> GetPreviousTimeStamp()
        {
            return await Task.Run(() => 
            {
                var result = (DateTime?)null;
                lock (previousTimeStampLock)
                {
                    result = previousTimeStamp;
                }    
                return result;
            });
        }

        public async Task NoteChanged(Common.Contract.EventNoteChange data)
        {
            // Reading the old value and storing the new one under one lock means two concurrent
            // calls never get the same PreviousTimeStamp; the second sees the first one's time.
            lock (previousTimeStampLock)
            {
                data.PreviousTimeStamp = previousTimeStamp;
                previousTimeStamp = DateTime.UtcNow;
                data.CurrentTimeStamp = previousTimeStamp.Value;
            }    
            await Clients.All.NoteChanged(data);
        }

        public async Task MatchStatusInfoChanged(Common.Contract.MatchStatusInfo data)
        {
            await Clients.All.MatchStatusInfoChanged(data);
        }
    }

}
