/*
 * Contract for recording user actions against an event. The overloads take explicit application
 * and module strings, a prepared UserActionData, or a module alone.
 */
using Microsoft.Practices.Unity;
using RALVIDOR.Contract;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// This service handles auditing of user actions
    /// </summary>
    public interface IUserActionAuditService
    {
        string Application { get; set; }

        void LogAction(int eventId, string application, string module, string action);

        void LogAction(int eventId, UserActionData action);

        void LogAction(int eventId, string module, string action);
    }
}
