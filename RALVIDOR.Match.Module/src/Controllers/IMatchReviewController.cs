/*
 * Controller contract for reviewing matches. It exposes read-only review, edit and log views. Edit
 * and Save pair with CancelEditMatch, and ShowLog pairs with CancelShowLog. ShowLog picks a record
 * by event, match number, tournament level, alliance and station, all passed as ints.
 */
using RALVIDOR.Match.Module.Views;

namespace RALVIDOR.Match.Module.Controllers
{
    public interface IMatchReviewController : IController
    {
        IMatchReviewView View
        {
            get;
        }

        IMatchEditView MatchEditView
        {
            get;
        }

        IMatchShowLogView MatchShowLogView
        {
            get;
        }

        void ShowLog(int eventId, int matchNumber, int tournamentLevel, int allianceType, int stationNumber);
        void Edit();

        void Save();
        /// <summary>
        /// Uses the enums from RALVIDOR.Contract, while ShowLog uses ints.
        /// </summary>
        void SetCard(RALVIDOR.Contract.AllianceType alliance, RALVIDOR.Contract.StationType station);
        void CancelEditMatch();
        void CancelShowLog();
    }
}
