/*
 * Callbacks raised when a note or a match status changes, each returning an awaitable Task.
 */
using System.Threading.Tasks;
using RALVIDOR.Common.Contract;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IFTAAppEvents
    {
        Task NoteChanged(EventNoteChange data);
        Task MatchStatusInfoChanged(MatchStatusInfo matchStatusInfoChangedParam);
    }
}
