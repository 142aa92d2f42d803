using System.Threading.Tasks;

namespace RALVIDOR.Common.Contract.Interfaces
{
    /// <summary>
    /// Queue used to signal sync work by posting messages.
    /// </summary>
    public interface ISyncQueue
    {
        /// <summary>
        /// Sends (adds) a message onto the sync queue
        /// </summary>
        /// <param name="messageParam">The string to send (guid as type string)</param>
        Task AddMessage(string messageParam);
    }
}
