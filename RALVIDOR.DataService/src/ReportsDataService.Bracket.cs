using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.DataService
{
    public partial class ReportsDataService : EventBaseLocalDataService, IReportsDataService
    {
        /// <summary>
        /// One bracket row: for the quarterfinals, semifinals and finals, each series' red and blue
        /// alliance with its team numbers (captain first). An alliance is placed in a round the
        /// bracket starts with, or once it has won two matches of the round before; slots not yet
        /// decided stay empty.
        /// </summary>
        public List<BracketViewModel> GetPlayoffBracket(Guid RALVIDOREventId)
        {
            var bracket = new BracketViewModel();
            PlayoffSizeTypes playoffSize = repository.GetSingleEvent(RALVIDOREventId).AllianceCount;
            List<Alliance> alliances = repository.GetAlliances(RALVIDOREventId);
            var members = repository.GetEventParticipants(RALVIDOREventId, false).Where(p => p.AllianceNumber != null).ToList();

            foreach (var round in new[] { Tuple.Create(PlayoffSublevel.QuarterFinal, "QF"), Tuple.Create(PlayoffSublevel.SemiFinal, "SF"), Tuple.Create(PlayoffSublevel.Final, "F") })
            {
                if (RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForSublevel(playoffSize, round.Item1).Item1 == 0)
                {
                    continue;
                }
                bool startsHere = RALVIDORStaticValues.WLTGame_GetInclusiveMatchRangeForSublevel(playoffSize, round.Item1 - 1).Item1 == 0;

                foreach (Alliance alliance in alliances)
                {
                    int[] wins = { alliance.OFWins, alliance.QFWins, alliance.SFWins };
                    if (!startsHere && wins[(int)round.Item1 - 1] < 2)
                    {
                        continue;
                    }

                    var colorSeries = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(round.Item1, alliance.AllianceNumber);
                    string slot = $"{round.Item2}{colorSeries.Item2}_{colorSeries.Item1}_";
                    typeof(BracketViewModel).GetProperty(slot + "Alliance")?.SetValue(bracket, $"Alliance {alliance.AllianceNumber}");
                    typeof(BracketViewModel).GetProperty(slot + "TeamList")?.SetValue(bracket,
                        string.Join(", ", members.Where(p => p.AllianceNumber == alliance.AllianceNumber).OrderBy(p => p.AllianceParticipantType).Select(p => p.TeamNumber)));
                }
            }

            return new List<BracketViewModel> { bracket };
        }
    }
}
