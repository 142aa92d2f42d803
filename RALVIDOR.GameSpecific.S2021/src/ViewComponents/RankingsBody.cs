/*
 * Chooses the rankings table body view from the tournament type: Remote tournaments get the
 * at-home skills view, and every other type gets the default view. The ranking data is passed to
 * the view as its model.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RALVIDOR.GameSpecific.S2021.ViewComponents
{
    [ViewComponent(Name = "S2021.RankingsBody")]
    public class RankingsBody : ViewComponent
    {
        public async Task<IViewComponentResult> InvokeAsync(IEnumerable<TeamEventRankingModel> rankingData, TournamentType tournamentType)
        {
            if (tournamentType == TournamentType.Remote)
            {
                // View builds the result synchronously; Task.Run only wraps it so it can be
                // awaited.
                return await Task.Run(() => View("AtHomeSkillsS2021", rankingData));
            }
            else
            {
                return await Task.Run(() => View("DefaultS2021", rankingData));
            }
        }
    }
}
