/*
 * Turns stored S2021 match scores into API response models. GetScoreDetailApi asks the repository
 * for the matching matches, maps each one through GetSeasonScoreDetailModel and wraps the list in
 * an ObjectResult, or returns a no-update or error result instead. ScoreDetailModel does the same
 * mapping for a single match fetched for the web side. The mapping deserializes a match's history
 * of score records, keeps the newest, derives qualification ranking points and copies each
 * alliance's fields into a blue entry followed by a red one. The repository comes from a factory
 * delegate given at construction and is requested from it on each call.
 */
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Common.Contract.Interfaces;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.GameSpecific.S2021.Enums;
using RALVIDOR.GameSpecific.S2021.Interfaces;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ContentResult = Microsoft.AspNetCore.Mvc.ContentResult;
using ObjectResult = Microsoft.AspNetCore.Mvc.ObjectResult;
using StatusCodeResult = Microsoft.AspNetCore.Mvc.StatusCodeResult;

namespace RALVIDOR.GameSpecific.S2021
{
    public class GameSpecificScoreDetails : IS2021GameSpecificScoreDetails
    {
        private ILogger logger = null;
        /// <summary>
        /// Factory for the repository; it is invoked at each use rather than its result being kept,
        /// so what it returns decides the repository's lifetime.
        /// </summary>
        private Func<IGenericScoreDetailsRepository> genericScoreDetailsRepository = null;
        public GameSpecificScoreDetails(Func<IGenericScoreDetailsRepository> genericScoreDetailsRepositoryParam, ILogger<GameSpecificScoreDetails> loggerParam)
        {
            logger = loggerParam;
            genericScoreDetailsRepository = genericScoreDetailsRepositoryParam;
        }

        /// <summary>
        /// Returns 200 with a matches list, a NoUpdate result when a conditional request finds
        /// nothing, or 500 when anything throws; lastModified is filled by the repository. Example:
        /// with ifModifiedSince set and no matches found the caller gets the NoUpdate content
        /// result, while the same empty query with neither date set gets 200 and an empty list.
        /// </summary>
        public IActionResult GetScoreDetailApi(out DateTime? lastModified, DateTime? ifModifiedSince, DateTime? onlyModifiedSince, int season, Guid RALVIDOREventId, TournamentLevel tourneyLevel, Guid? RALVIDORTeamId, int? matchNumber, int? start, int? end)
        {
            IActionResult returnValue = null;
            // An out parameter must be assigned on every path, including the catch, so it is
            // cleared before the repository gets a chance to set it.
            lastModified = null;
            try
            {
                // The repository applies the filters and paging arguments and reports the last
                // modification time through lastModified.
                var EventScores = genericScoreDetailsRepository().GetScoreDetailsApi(out lastModified, ifModifiedSince, onlyModifiedSince, season, RALVIDOREventId, tourneyLevel, RALVIDORTeamId, matchNumber, start, end);

                // Only an empty result under one of the two date conditions counts as no update;
                // an unconditional empty query falls through and returns an empty list.
                if (EventScores.Count == 0 && (ifModifiedSince != null || onlyModifiedSince != null))
                {
                    // Status code and message both come from the exception object built for the
                    // NoUpdate code; it is used as a value here and not thrown.
                    var exceptionResults = new RALVIDORApiException(ResponseCodesType.NoUpdate);
                    var apiResults = new ContentResult { StatusCode = exceptionResults.StatusCode, Content = exceptionResults.Message };
                    returnValue = apiResults;
                }
                else
                {
                    var s2021ScoreDetailList = new List<ApiModels.ScoreDetailModel_2021>();

                    // Each stored match is mapped on its own; one record that fails to deserialize
                    // or has no score history throws and turns the whole response into a 500
                    // through the catch below.
                    foreach (var score in EventScores)
                    {
                        s2021ScoreDetailList.Add(GetSeasonScoreDetailModel(score));
                    }

                    var s2021ScoreDetailReturn = new ApiModels.ScoreDetailsModelReturn_2021() { matches = s2021ScoreDetailList };
                    returnValue = new ObjectResult(s2021ScoreDetailReturn) { StatusCode = (Int32)HttpStatusCode.OK };
                }
            }
            catch (Exception ex)
            {
                // Any failure, from the repository or the mapping, is logged and reported as a
                // bare 500 with no body; lastModified keeps whatever the repository set before the
                // failure.
                logger.LogError(ex, "Exception GameSpecificScoreDetails");
                returnValue = new StatusCodeResult((Int32)HttpStatusCode.InternalServerError);
            }
            return returnValue;
        }

        /// <summary>
        /// Fetches one match through the repository's web lookup and maps it; unlike
        /// GetScoreDetailApi it has no catch, so repository or mapping exceptions reach the caller.
        /// </summary>
        public ApiModels.ScoreDetailModel_2021 ScoreDetailModel(int seasonParam, Guid ralvidorEventIdParam, TournamentLevel tourneyLevelParam, int matchNumberParam)
        {
            var score = genericScoreDetailsRepository().GetScoreDetailWeb(seasonParam, ralvidorEventIdParam, tourneyLevelParam, matchNumberParam);
            return GetSeasonScoreDetailModel(score);
        }

        /// <summary>
        /// Builds the response model from the newest score record of a match. scoreDetails holds a
        /// serialized array of timestamped MatchScore records; sorting by Timestamp and taking the
        /// last gives the latest state, and with equal timestamps the record later in the array
        /// wins because OrderBy is stable. An empty array makes Last throw
        /// InvalidOperationException.
        /// </summary>
        protected ApiModels.ScoreDetailModel_2021 GetSeasonScoreDetailModel(GenericScoreDetailModel genericScoreParam)
        {
            var scoreRecords = new ScoreRecordGeneric<MatchScore>[] { };
            scoreRecords = RALVIDOR.Common.Base.Helpers.SerializationHelper.FromByteArray<ScoreRecordGeneric<MatchScore>[]>(genericScoreParam.scoreDetails);
            var matchScore = scoreRecords.OrderBy(x => x.Timestamp).Select(x => x.ScoreDetail).Last();

            var s2021ScoreDetail = new ApiModels.ScoreDetailModel_2021()
            {
                Alliances = new List<ApiModels.ScoreDetailModelAlliance_2021>(),
                matchNumber = genericScoreParam.matchNumber,
                matchLevel = genericScoreParam.matchLevel
            };

            // Ranking points stay 0 for every match level other than Qualification.
            var redRankingPoints = 0;
            var blueRankingPoints = 0;

            if (genericScoreParam.matchLevel == TournamentLevel.Qualification)
            {
                // Each alliance earns 1 point per shield ranking point achieved, 2 for a win and 1
                // for a tie. Example: blue 80 to red 75 with only blue's energized point achieved
                // gives blue 1 + 2 = 3 and red 0; at 70 to 70 with no shield points each side gets
                // 1.
                blueRankingPoints = matchScore.BlueAllianceScore.ShieldEnergizedRankingPointAchieved ? 1 : 0;
                redRankingPoints += matchScore.RedAllianceScore.ShieldEnergizedRankingPointAchieved ? 1 : 0;
                blueRankingPoints += matchScore.BlueAllianceScore.ShieldOperationalRankingPointAchieved ? 1 : 0;
                redRankingPoints += matchScore.RedAllianceScore.ShieldOperationalRankingPointAchieved ? 1 : 0;
                blueRankingPoints += (matchScore.BlueAllianceScore.TotalPoints > matchScore.RedAllianceScore.TotalPoints) ? 2 : 0;
                redRankingPoints += (matchScore.RedAllianceScore.TotalPoints > matchScore.BlueAllianceScore.TotalPoints) ? 2 : 0;
                // The tie test is the same equality for both alliances, so both receive the 1
                // point together.
                blueRankingPoints += (matchScore.BlueAllianceScore.TotalPoints == matchScore.RedAllianceScore.TotalPoints) ? 1 : 0;
                redRankingPoints += (matchScore.BlueAllianceScore.TotalPoints == matchScore.RedAllianceScore.TotalPoints) ? 1 : 0;
            }

            // Blue is always added first and red second, so clients that index Alliances depend on
            // this order; enum fields are sent as their ToString names.
            s2021ScoreDetail.Alliances.Add(new ApiModels.ScoreDetailModelAlliance_2021()
            {
                alliance = AllianceType.Blue.ToString(),
                initLineRobot1 = matchScore.BlueAllianceScore.Robot1.AutoLine.ToString(),
                endgameRobot1 = matchScore.BlueAllianceScore.Robot1.EndgameEntry.ToString(),
                initLineRobot2 = matchScore.BlueAllianceScore.Robot2.AutoLine.ToString(),
                endgameRobot2 = matchScore.BlueAllianceScore.Robot2.EndgameEntry.ToString(),
                initLineRobot3 = matchScore.BlueAllianceScore.Robot3.AutoLine.ToString(),
                endgameRobot3 = matchScore.BlueAllianceScore.Robot3.EndgameEntry.ToString(),
                autoCellsBottom = matchScore.BlueAllianceScore.AutoBalls.Low,
                autoCellsOuter = matchScore.BlueAllianceScore.AutoBalls.Outer_Mid,
                autoCellsInner = matchScore.BlueAllianceScore.AutoBalls.Inner_High,
                teleopCellsBottom = matchScore.BlueAllianceScore.TeleopBalls.Low,
                teleopCellsOuter = matchScore.BlueAllianceScore.TeleopBalls.Outer_Mid,
                teleopCellsInner = matchScore.BlueAllianceScore.TeleopBalls.Inner_High,
                stage1Activated = matchScore.BlueAllianceScore.ControlPanelStage1_Unlocked,
                stage2Activated = matchScore.BlueAllianceScore.ControlPanelStage2_Unlocked_Rotation,
                stage3Activated = matchScore.BlueAllianceScore.ControlPanelStage3_Unlocked_Color,
                stage3TargetColor = matchScore.BlueAllianceScore.ControlPanelStage3_TargetColor.ToString(),
                endgameRungIsLevel = matchScore.BlueAllianceScore.EndgameShieldBarLevelEffective.ToString(),
                autoInitLinePoints = matchScore.BlueAllianceScore.AutoLinePoints,
                autoCellPoints = matchScore.BlueAllianceScore.AutoGoalPoints,
                autoPoints = matchScore.BlueAllianceScore.AutoPoints,
                teleopCellPoints = matchScore.BlueAllianceScore.TeleopGoalPoints,
                controlPanelPoints = matchScore.BlueAllianceScore.ControlPanelPoints,
                endgamePoints = matchScore.BlueAllianceScore.EndgamePoints,
                teleopPoints = matchScore.BlueAllianceScore.TeleopPoints,
                shieldOperationalRankingPoint = matchScore.BlueAllianceScore.ShieldOperationalRankingPointAchieved,
                shieldEnergizedRankingPoint = matchScore.BlueAllianceScore.ShieldEnergizedRankingPointAchieved,
                foulCount = matchScore.BlueAllianceScore.FoulCount,
                techFoulCount = matchScore.BlueAllianceScore.TechFoulCount,
                adjustPoints = matchScore.BlueAllianceScore.AdjustPoints,
                foulPoints = matchScore.BlueAllianceScore.FoulPoints,
                rp = blueRankingPoints,
                totalPoints = matchScore.BlueAllianceScore.TotalPoints
            });

            // Mirrors the blue entry field for field, taking redRankingPoints as rp.
            s2021ScoreDetail.Alliances.Add(new ApiModels.ScoreDetailModelAlliance_2021()
            {
                alliance = AllianceType.Red.ToString(),
                initLineRobot1 = matchScore.RedAllianceScore.Robot1.AutoLine.ToString(),
                endgameRobot1 = matchScore.RedAllianceScore.Robot1.EndgameEntry.ToString(),
                initLineRobot2 = matchScore.RedAllianceScore.Robot2.AutoLine.ToString(),
                endgameRobot2 = matchScore.RedAllianceScore.Robot2.EndgameEntry.ToString(),
                initLineRobot3 = matchScore.RedAllianceScore.Robot3.AutoLine.ToString(),
                endgameRobot3 = matchScore.RedAllianceScore.Robot3.EndgameEntry.ToString(),
                autoCellsBottom = matchScore.RedAllianceScore.AutoBalls.Low,
                autoCellsOuter = matchScore.RedAllianceScore.AutoBalls.Outer_Mid,
                autoCellsInner = matchScore.RedAllianceScore.AutoBalls.Inner_High,
                teleopCellsBottom = matchScore.RedAllianceScore.TeleopBalls.Low,
                teleopCellsOuter = matchScore.RedAllianceScore.TeleopBalls.Outer_Mid,
                teleopCellsInner = matchScore.RedAllianceScore.TeleopBalls.Inner_High,
                stage1Activated = matchScore.RedAllianceScore.ControlPanelStage1_Unlocked,
                stage2Activated = matchScore.RedAllianceScore.ControlPanelStage2_Unlocked_Rotation,
                stage3Activated = matchScore.RedAllianceScore.ControlPanelStage3_Unlocked_Color,
                stage3TargetColor = matchScore.RedAllianceScore.ControlPanelStage3_TargetColor.ToString(),
                endgameRungIsLevel = matchScore.RedAllianceScore.EndgameShieldBarLevelEffective.ToString(),
                autoInitLinePoints = matchScore.RedAllianceScore.AutoLinePoints,
                autoCellPoints = matchScore.RedAllianceScore.AutoGoalPoints,
                autoPoints = matchScore.RedAllianceScore.AutoPoints,
                teleopCellPoints = matchScore.RedAllianceScore.TeleopGoalPoints,
                controlPanelPoints = matchScore.RedAllianceScore.ControlPanelPoints,
                endgamePoints = matchScore.RedAllianceScore.EndgamePoints,
                teleopPoints = matchScore.RedAllianceScore.TeleopPoints,
                shieldOperationalRankingPoint = matchScore.RedAllianceScore.ShieldOperationalRankingPointAchieved,
                shieldEnergizedRankingPoint = matchScore.RedAllianceScore.ShieldEnergizedRankingPointAchieved,
                foulCount = matchScore.RedAllianceScore.FoulCount,
                techFoulCount = matchScore.RedAllianceScore.TechFoulCount,
                adjustPoints = matchScore.RedAllianceScore.AdjustPoints,
                foulPoints = matchScore.RedAllianceScore.FoulPoints,
                rp = redRankingPoints,
                totalPoints = matchScore.RedAllianceScore.TotalPoints
            });

            return s2021ScoreDetail;
        }
    }
}
