/*
 * Chooses the rankings header view by tournament type, using the at-home skills header for Remote
 * tournaments and the default header for all other types, with no model passed.
 */
using RALVIDOR.Common.Base.Enums;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;

namespace RALVIDOR.GameSpecific.S2021.ViewComponents
{
    [ViewComponent(Name = "S2021.RankingsHeader")]
    public class RankingsHeaderClass : ViewComponent
    {
        public async Task<IViewComponentResult> InvokeAsync(TournamentType tournamentType)
        {
            if (tournamentType == TournamentType.Remote)
            {
                return await Task.Run(() => View("AtHomeSkillsS2021"));
            }
            else
            {
                return await Task.Run(() => View("DefaultS2021"));
            }
        }
    }
}
