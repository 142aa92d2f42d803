using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// Maps stored score records of the 2022 season into the API score-detail model, with the
    /// repository created anew by the factory on each call.
    /// </summary>
    public class GameSpecificScoreDetails : IS2022GameSpecificScoreDetails
    {
        private ILogger logger = null;
        private Func<IGenericScoreDetailsRepository> genericScoreDetailsRepository = null;
        public GameSpecificScoreDetails(Func<IGenericScoreDetailsRepository> genericScoreDetailsRepositoryParam, ILogger<GameSpecificScoreDetails> loggerParam)
        {
            logger = loggerParam;
            genericScoreDetailsRepository = genericScoreDetailsRepositoryParam;
        }

        public IActionResult GetScoreDetailApi(out DateTime? lastModified, DateTime? ifModifiedSince, DateTime? onlyModifiedSince, int season, Guid RALVIDOREventId, TournamentLevel tourneyLevel, Guid? RALVIDORTeamId, int? matchNumber, int? start, int? end)
        {
            IActionResult returnValue = null;
            lastModified = null;
            try
            {
                var EventScores = genericScoreDetailsRepository().GetScoreDetailsApi(out lastModified, ifModifiedSince, onlyModifiedSince, season, RALVIDOREventId, tourneyLevel, RALVIDORTeamId, matchNumber, start, end);

                // An empty result only means "not modified" when the caller sent a conditional
                // date; without one, an empty list is returned with 200.
                if (EventScores.Count == 0 && (ifModifiedSince != null || onlyModifiedSince != null))
                {
                    var exceptionResults = new RALVIDORApiException(ResponseCodesType.NoUpdate);
                    returnValue = new ContentResult { StatusCode = exceptionResults.StatusCode, Content = exceptionResults.Message };
                }
                else
                {
                    var s2022ScoreDetailList = EventScores.Select(GetSeasonScoreDetailModel).ToList();
                    var s2022ScoreDetailReturn = new ApiModels.ScoreDetailsModelReturn_2022() { matches = s2022ScoreDetailList };
                    returnValue = new ObjectResult(s2022ScoreDetailReturn) { StatusCode = (Int32)HttpStatusCode.OK };
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Exception GameSpecificScoreDetails");
                returnValue = new StatusCodeResult((Int32)HttpStatusCode.InternalServerError);
            }
            return returnValue;
        }

        /// <summary>
        /// Single-match lookup with no exception handling; repository or deserialization errors
        /// reach the caller.
        /// </summary>
        public ApiModels.ScoreDetailModel_2022 ScoreDetailModel(int seasonParam, Guid ralvidorEventIdParam, TournamentLevel tourneyLevelParam, int matchNumberParam)
        {
            var score = genericScoreDetailsRepository().GetScoreDetailWeb(seasonParam, ralvidorEventIdParam, tourneyLevelParam, matchNumberParam);
            return GetSeasonScoreDetailModel(score);
        }

        /// <summary>
        /// Builds the two-alliance view from the newest stored score revision of one match.
        /// </summary>
        protected ApiModels.ScoreDetailModel_2022 GetSeasonScoreDetailModel(GenericScoreDetailModel genericScoreParam)
        {
            var scoreRecords = RALVIDOR.Common.Base.Helpers.SerializationHelper.FromByteArray<ScoreRecordGeneric<MatchScore>[]>(genericScoreParam.scoreDetails);
            var matchScore = scoreRecords.OrderBy(x => x.Timestamp).Select(x => x.ScoreDetail).Last();

            // Ranking points count only in qualification matches: 2 for a win, 1 for a tie, plus
            // 1 each for the cargo bonus and the hangar bonus, so 0 to 4.
            int redRankingPoints = 0;
            int blueRankingPoints = 0;
            if (genericScoreParam.matchLevel == TournamentLevel.Qualification)
            {
                redRankingPoints = RankingPoints(matchScore.RedAllianceScore, matchScore.BlueAllianceScore);
                blueRankingPoints = RankingPoints(matchScore.BlueAllianceScore, matchScore.RedAllianceScore);
            }

            // Blue is always added first and Red second, so the Alliances list order is fixed.
            return new ApiModels.ScoreDetailModel_2022()
            {
                matchNumber = genericScoreParam.matchNumber,
                matchLevel = genericScoreParam.matchLevel,
                Alliances = new List<ApiModels.ScoreDetailModelAlliance_2022>()
                {
                    AllianceModel(AllianceType.Blue, matchScore.BlueAllianceScore, blueRankingPoints),
                    AllianceModel(AllianceType.Red, matchScore.RedAllianceScore, redRankingPoints)
                }
            };
        }

        /// <summary>
        /// Qualification ranking points of one alliance against its opponent.
        /// </summary>
        public static int RankingPoints(AllianceScore score, AllianceScore opponent)
        {
            int rankingPoints = (score.TotalPoints > opponent.TotalPoints) ? 2 : (score.TotalPoints == opponent.TotalPoints) ? 1 : 0;
            rankingPoints += score.CargoBonusRankingPointAchieved ? 1 : 0;
            rankingPoints += score.HangarBonusRankingPointAchieved ? 1 : 0;
            return rankingPoints;
        }

        private static ApiModels.ScoreDetailModelAlliance_2022 AllianceModel(AllianceType allianceParam, AllianceScore score, int rankingPointsParam)
        {
            return new ApiModels.ScoreDetailModelAlliance_2022()
            {
                alliance = allianceParam.ToString(),
                taxiRobot1 = score.Robot1.AutoLine.ToString(),
                taxiRobot2 = score.Robot2.AutoLine.ToString(),
                taxiRobot3 = score.Robot3.AutoLine.ToString(),
                endgameRobot1 = score.Robot1.EndgameEntry.ToString(),
                endgameRobot2 = score.Robot2.EndgameEntry.ToString(),
                endgameRobot3 = score.Robot3.EndgameEntry.ToString(),
                autoCargoLowerNear = score.AutoCargo.Lower.Near,
                autoCargoLowerFar = score.AutoCargo.Lower.Far,
                autoCargoLowerBlue = score.AutoCargo.Lower.Blue,
                autoCargoLowerRed = score.AutoCargo.Lower.Red,
                autoCargoUpperNear = score.AutoCargo.Upper.Near,
                autoCargoUpperFar = score.AutoCargo.Upper.Far,
                autoCargoUpperBlue = score.AutoCargo.Upper.Blue,
                autoCargoUpperRed = score.AutoCargo.Upper.Red,
                autoCargoLowerTotal = score.Auto_Cargo_Lower_Total,
                autoCargoUpperTotal = score.Auto_Cargo_Upper_Total,
                teleopCargoLowerNear = score.TeleopCargo.Lower.Near,
                teleopCargoLowerFar = score.TeleopCargo.Lower.Far,
                teleopCargoLowerBlue = score.TeleopCargo.Lower.Blue,
                teleopCargoLowerRed = score.TeleopCargo.Lower.Red,
                teleopCargoUpperNear = score.TeleopCargo.Upper.Near,
                teleopCargoUpperFar = score.TeleopCargo.Upper.Far,
                teleopCargoUpperBlue = score.TeleopCargo.Upper.Blue,
                teleopCargoUpperRed = score.TeleopCargo.Upper.Red,
                teleopCargoLowerTotal = score.Teleop_Cargo_Lower_Total,
                teleopCargoUpperTotal = score.Teleop_Cargo_Upper_Total,
                autoTaxiPoints = score.AutoTaxiPoints,
                autoCargoPoints = score.AutoCargoPoints,
                autoPoints = score.AutoPoints,
                quintetAchieved = score.AutoCargoAchieved,
                teleopCargoPoints = score.TeleopCargoPoints,
                endgamePoints = score.EndgamePoints,
                teleopPoints = score.TeleopPoints,
                cargoBonusRankingPoint = score.CargoBonusRankingPointAchieved,
                hangarBonusRankingPoint = score.HangarBonusRankingPointAchieved,
                foulCount = score.FoulCount,
                techFoulCount = score.TechFoulCount,
                adjustPoints = score.AdjustPoints,
                foulPoints = score.FoulPoints,
                rp = rankingPointsParam,
                totalPoints = score.TotalPoints
            };
        }
    }
}
