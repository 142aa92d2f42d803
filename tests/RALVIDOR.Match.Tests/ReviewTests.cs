using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging.Abstractions;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.Controllers;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.ViewModels;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Enums;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Xunit;

namespace RALVIDOR.Match.Tests
{
    /// <summary>
    /// Match review (RALVIDOR.Match.Module's MatchReviewController and RALVIDOR.GameSpecific.Module's
    /// GameSpecificReviewController): a played match's score edited, saved and ranked.
    /// OnOpenMatchReview, ShowEditMatch and SaveEditMatch name Application, so Mono cannot compile
    /// them: the test sets the view models their screens hold and builds the record SaveEditMatch
    /// hands to its worker.
    /// </summary>
    public class ReviewTests
    {
        [Fact]
        public void EditedScoreIsRecalculatedSavedAndRanked()
        {
            using (var env = new Env("mtr"))
            {
                Guid scheduleId = env.Event(TournamentLevel.Qualification, 31, 32, 33, 41, 42, 43);
                var data = env.Primary<IMatchDataService>();

                // Played and committed: red taxis twice, scores 5 + 13 cargo, hangs high and low (14, no hangar bonus).
                Guid matchId = data.InsertOrUpdateMatch(scheduleId, FieldTypes.Primary, Env.Stations(31, 32, 33, 41, 42, 43), null, true).Item1;
                data.UpdateMatchTeleopEnd(matchId, DateTime.UtcNow);
                var played = env.Get<IGameScoreCalculator>();
                played.ScoreReady = true;
                ScoringTests.Enter(played.RedAllianceScoreCalculator, ScoringTests.TwoTaxis, new[] { RobotEndGameType.HighRung, RobotEndGameType.LowRung, RobotEndGameType.None }, 3, 2, 9, 4);
                played.RedAllianceScoreCalculator.CalculateTotalPoints();
                var first = new ScoreRecordGeneric<MatchScore> { ScoreDetail = played.MatchScoreObject, Timestamp = DateTime.UtcNow, Comment = "Initial" };
                Assert.False(first.ScoreDetail.RedAllianceScore.HangarBonusRankingPointAchieved);
                using (var item = data.GetEmptyMatchModuleMatchViewItem())
                {
                    item.Value.MatchId = matchId;
                    item.Value.ScoreDetails = SerializationHelper.ToByteArray(new[] { first });
                    item.Value.RedScore = first.ScoreDetail.RedAllianceScore.TotalPoints;
                    data.UpdateMatch(item);
                }

                var review = env.Get<IMatchReviewController>();
                var game = (GameSpecificReviewController)review.GameController;
                var received = new BlockingCollection<ScoreChangedData>();
                var hub = new HubConnectionBuilder().WithUrl(new Uri(Env.Hubs, "gameSpecificHub")).Build();
                hub.On<ScoreChangedData>("RedScoreReviewChanged", received.Add);
                hub.StartAsync().Wait();

                // The review list (OnOpenMatchReview) with this match selected; the edit screen's
                // alliance scoring view models (ShowEditMatch), loaded.
                var list = new MatchReviewViewModel(review, NullLogger<MatchReviewViewModel>.Instance);
                list.SelectedItem = new MatchReviewDetailViewModel { MatchId = matchId, ScheduleDetailId = scheduleId, MatchNumber = 1, TournamentLevel = TournamentLevel.Qualification, Scores = new[] { first }.ToList() };
                typeof(GameSpecificReviewController).GetField("matchReviewViewModel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, list);
                var blue = new AllianceScoringViewModel(game, NullLogger<AllianceScoringViewModel>.Instance) { Alliance = AllianceType.Blue, InReview = true };
                var red = new AllianceScoringViewModel(game, NullLogger<AllianceScoringViewModel>.Instance) { Alliance = AllianceType.Red, InReview = true };
                game.BlueAllianceScoringViewModel = blue;
                game.RedAllianceScoringViewModel = red;
                game.OnBlueScoringViewModelLoaded();
                game.OnRedScoringViewModelLoaded();
                Assert.Equal(RobotEndGameType.LowRung, red.RobotScoring2.HangarEntry);

                // The referee moves robot 2 from the low to the mid rung: 16 endgame points.
                red.RobotScoring2.HangarEntry = RobotEndGameType.MidRung;
                MatchScore edited = game.MatchScoreObject;
                Assert.Equal(16, edited.RedAllianceScore.EndgamePoints);
                Assert.True(edited.RedAllianceScore.HangarBonusRankingPointAchieved);
                Assert.Equal(first.ScoreDetail.RedAllianceScore.TotalPoints + 2, edited.RedAllianceScore.TotalPoints);
                Assert.True(received.TryTake(out ScoreChangedData sent, 10000));
                Assert.Equal(edited.RedAllianceScore.TotalPoints, sent.TotalPoints);
                hub.DisposeAsync().Wait();

                // SaveEditMatch's record and match item, then its worker.
                var record = new ScoreRecordGeneric<MatchScore> { ScoreDetail = edited, Differences = game.ScoreDifferences, Timestamp = DateTime.UtcNow, Comment = "hang" };
                Assert.False(string.IsNullOrEmpty(record.Differences));
                var saved = data.GetEmptyMatchModuleMatchViewItem();
                saved.Value.MatchId = matchId;
                saved.Value.ScoreDetails = SerializationHelper.ToByteArray(new[] { first, record });
                saved.Value.RedScore = edited.RedAllianceScore.TotalPoints;
                game.saveEditMatch_DoWork(null, new DoWorkEventArgs(saved));

                using (var db = env.EventDb())
                {
                    var match = db.Matches.Single(m => m.RALVIDORMatchId == matchId);
                    Assert.Equal(edited.RedAllianceScore.TotalPoints, match.RedScore);
                    Assert.Equal(2, SerializationHelper.FromByteArray<ScoreRecordGeneric<MatchScore>[]>(match.ScoreDetails).Length);
                    // Red's ranking: a win (2), the cargo bonus and now the hangar bonus; endgame points as second sort.
                    var ranking = db.TeamRankings.Single(r => r.RALVIDORTeamId == env.Teams[31]);
                    Assert.Equal(new[] { 4m, 16m }, new[] { ranking.SortOrder1, ranking.SortOrder2 });
                }
            }
        }
    }
}
