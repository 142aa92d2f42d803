/*
 * Field monitor query contract extending IEventBaseDataService. View items come wrapped in Autofac
 * Owned<T>, so whoever receives one owns it and must dispose it to release the dependencies
 * created with it.
 */
using Autofac.Features.OwnedInstances;
using RALVIDOR.Common.Base.Enums;
using System;
using System.Collections.Generic;
using ViewItems = RALVIDOR.Common.Contract.Interfaces.ViewItems;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IFieldMonitorDataService : IEventBaseDataService
    {
        Owned<ViewItems.IFieldServerWebMatchViewItem> GetResultsByRALVIDORMatchId(Guid matchIdParam);

        /// <summary>
        /// The array form hands back one Owned wrapper per match, and each element must be disposed
        /// separately.
        /// </summary>
        Owned<ViewItems.IFieldServerWebMatchViewItem>[] GetResultsByTeamNumber(int teamNumberParam);

        Owned<ViewItems.IFieldServerWebMatchViewItem>[] GetResults(TournamentLevel levelParam);

        /// <summary>
        /// Log entries are selected by match, alliance and station together.
        /// </summary>
        Owned<ViewItems.IFieldServerWebMatchShowLogViewItem>[] GetLog(Guid matchIdParam, AllianceType allianceParam, StationType stationParam);

        List<PitPlayoffMatchup> GetPlayoffMatchups(PlayoffSizeTypes playoffSizeParam, PlayoffSublevel sublevelParam);
    }
}
