/*
 * Supplies the fixed S2021 view names the web layer uses for the rankings header and body.
 */
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2021.Interfaces;

namespace RALVIDOR.GameSpecific.S2021
{
    public class GameSpecificWebLayout : IS2021GameSpecificWebLayout
    {
        public string RankingsHeader => "S2021.RankingsHeader";

        public string RankingsBody => "S2021.RankingsBody";
    }
}
