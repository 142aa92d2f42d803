using Autofac.Features.OwnedInstances;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Collections.Generic;
using ViewItems = RALVIDOR.Common.Contract.Interfaces.ViewItems;

namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// View items come wrapped in Owned so the caller controls when each one is disposed.
    /// </summary>
    public interface IFieldMonitorRepository : IEventBaseRepository
    {
        /// <summary>
        /// Get Results By RALVIDORMatchId
        /// </summary>
        /// <param name="matchIdParam"></param>
        /// <returns></returns>
        Owned<ViewItems.IFieldServerWebMatchViewItem> GetResultsByRALVIDORMatchId(Guid matchIdParam);

        /// <summary>
        /// Get Results By Team Number, first by playoff
        /// </summary>
        /// <param name="teamNumberParam">Team Number</param>
        /// <returns></returns>
        Owned<ViewItems.IFieldServerWebMatchViewItem>[] GetResultsByTeamNumber(int teamNumberParam);

        /// <summary>
        /// Get Results by Level param
        /// </summary>
        /// <param name="levelParam">Tournament Level</param>
        /// <returns></returns>
        Owned<ViewItems.IFieldServerWebMatchViewItem>[] GetResults(TournamentLevel levelParam);

        /// <summary>
        /// Reads the log for one station, identified by alliance and station, in one match.
        /// </summary>
        Owned<ViewItems.IFieldServerWebMatchShowLogViewItem>[] GetLog(Guid matchIdParam, AllianceType allianceParam, StationType stationParam);

        List<PitPlayoffMatchup> GetPlayoffMatchups(PlayoffSizeTypes playoffSizeParam, PlayoffSublevel sublevelParam);

        /// <summary>
        /// Returns the full Match row, not a view item, so it is not wrapped in Owned.
        /// </summary>
        Match GetScoreDetails(Guid RALVIDORMatchId);
    }
}
