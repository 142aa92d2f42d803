using RALVIDOR.Common.Base.Enums;
using Microsoft.AspNetCore.Http;
using System;

namespace RALVIDOR.Common.Contract.Interfaces
{
    /// <summary>
    /// Ranking recalculation service, holding the current HTTP request per instance.
    /// </summary>
    public interface IMatchGameGenericDataService
    {
        /// <summary>
        /// A property to access the incoming request. This is needed because
        /// multiple instances of the service can be active at any tiem
        /// </summary>
        HttpRequest Request { get; set; }

        /// <summary>
        /// updates ranking for qualification matches
        /// </summary>
        void RecalcAllQualificationRankings();

        /// <summary>
        /// Updates qualification rankings for the given schedule detail, as opposed to a full
        /// recalculation.
        /// </summary>
        void UpdateQualificationRankings(Guid scheduleDetailParam);

        /// <summary>
        /// Updates all ranking for all playoff matches
        /// </summary>
        void RecalcAllPlayoffRankings(PlayoffSublevel subLevel);

        /// <summary>
        /// Updates playoff rankings for one schedule detail within the given playoff sublevel.
        /// </summary>
        void UpdatePlayoffRankings(PlayoffSublevel sublevelParam, Guid scheduleDetailParam);

        /// <summary>
        /// Works on one alliance, identified by number, within the given playoff sublevel.
        /// </summary>
        void checkUpdateOvertimeMatches(PlayoffSublevel sublevelParam, int allianceNumber);
    }
}
