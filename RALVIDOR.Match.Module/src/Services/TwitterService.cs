/*
 * Posts committed match results as status updates. Inititalize subscribes SendMatch to
 * MatchCommitedEvent once. SendMatch skips null matches, skips everything when the
 * EnableTwitterFeeds setting is off, and skips the test line-up of teams 1 to 6. Otherwise it
 * builds a compact message from the current event code and the match's teams and scores, sends it,
 * and logs the response. Any exception is logged instead of thrown.
 */
using System;
using Microsoft.Practices.Composite.Logging;
using RALVIDOR.Contract;
using RALVIDOR.Match.Module.Events;
using Microsoft.Practices.Composite.Events;
using RALVIDOR.Match.Module.Controllers;
using RALVIDOR.Infrastructure;
using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Infrastructure.Services;

namespace RALVIDOR.Match.Module.Services
{
    public class TwitterService : ITwitterService
    {
        private ILoggerFacade logger;
        EventAggregator _eventAggregator;
        EventManagerPresentationModel _model;
        Twitter _twitter;
        /// <summary>
        /// Set by Inititalize so that repeated calls do not subscribe SendMatch more than once.
        /// </summary>
        bool _inititalized;
        public TwitterService(ILoggerFacade logger, EventAggregator eventAggregator, EventManagerPresentationModel model)
        {
            this.logger = logger;
            this._eventAggregator = eventAggregator;
            this._model = model;
            this._twitter = new Twitter();
        }
        public void Inititalize()
        {
            if (!_inititalized)
            {
                // Without this guard, each call would add another subscription, and each committed
                // match would be posted once per subscription.
                _eventAggregator.GetEvent<MatchCommitedEvent>().Subscribe(this.SendMatch);
                _inititalized = true;
            }
        }

        /// <summary>
        /// This is public, so it can also be called directly, bypassing the event.
        /// </summary>
        public  void SendMatch(MatchInfo match)
        {
            try
            {
                if (match == null)
                {
                    return;
                }
                if (Settings.Default.EnableTwitterFeeds)
                {
                    // Only this exact line-up counts as a test match: blue 1, 2, 3 and red 4, 5,
                    // 6. Any other combination is posted, even one that differs by a single team.
                    if (match.BlueAllianceStation1.TeamId == 1 &&
                        match.BlueAllianceStation2.TeamId == 2 &&
                        match.BlueAllianceStation3.TeamId == 3 &&
                        match.RedAllianceStation1.TeamId == 4 &&
                        match.RedAllianceStation2.TeamId == 5 &&
                        match.RedAllianceStation3.TeamId == 6)
                    {
                        logger.Log("Test matches are not twittered", Category.Info, Priority.High);
                    }
                    else
                    {

                        string result = _twitter.UpdateAsJSON("field_account", "PASSWORD_PLACEHOLDER", GetTwitterFormat(match));
                        // The response text is only logged, and nothing in it changes the
                        // service's state.
                        logger.Log("Twitter Response: " + result, Category.Debug, Priority.High);
                    }
                }
                else
                {
                    logger.Log("Twitter feeds are turned off", Category.Info, Priority.High);
                }
            }
            catch (Exception ex)
            {
                // Swallowing the exception here means a failed post never reaches whoever
                // published the event.
                logger.Log("Error trying to twitter match results: " + ex.Message,ex);
            }

        }

        private string GetTwitterFormat(MatchInfo match)
        {

            // The placeholders are not in argument order: final scores {9} and {10} come straight
            // after the match number. For example, event code ABC, level 2 and match 12 begin
            // "#SELVIBEXABC TY Q MC 12 RF".
            string Format = @"#SELVIBEX{0} TY {1} MC {2} RF {9} BF {10} RE {3} {4} {5} BL {6} {7} {8} RB {11} BB {12} RP {13} BP {14} RG {15} BG {16} RGP {17} BGP {18}";
            string twitMsg = string.Format(Format
                , _model.CurrentEvent.EventCode
                , GetTournamentType(match.TournamentLevel)
                , match.MatchNumber
                , match.RedAllianceStation1.TeamId
                , match.RedAllianceStation2.TeamId
                , match.RedAllianceStation3.TeamId
                , match.BlueAllianceStation1.TeamId
                , match.BlueAllianceStation2.TeamId
                , match.BlueAllianceStation3.TeamId
                , match.Score.RedFinalScore
                , match.Score.BlueFinalScore
                , match.Score.RedBonusScore
                , match.Score.BlueBonusScore
                , match.Score.RedPenalty
                , match.Score.BluePenalty
                , match.Score.RedGoalCount
                , match.Score.BlueGoalCount
                , match.Score.RedPenaltyCount
                , match.Score.BluePenaltyCount
                , GetStatus(match)
                , match.TimeLeft
                );

            logger.Log(twitMsg, Category.Debug, Priority.High);
            return twitMsg;

        }

        private string GetTournamentType(int tournamentLevel)
        {
            // Levels 1, 2 and 3 map to P, Q and E. Any other level gives an empty string, so
            // nothing follows "TY" in the message.
            switch (tournamentLevel)
            {
                case 1:
                    return "P";
                case 2:
                    return "Q";
                case 3:
                    return "E";
                default:
                    return "";

            }

        }

        private string GetStatus(MatchInfo match)
        {
            string Result = "";
            // Statuses are matched against exact spellings. The three Auto states give A, the
            // three Tele states give T, Complete gives C, and any other value gives U.
            if (match.MatchStatus.Equals("Complete"))
            {
                Result = "C";
            }
            else if (match.MatchStatus.Equals("AutoInProgress")
                || match.MatchStatus.Equals("AutoPaused")
                || match.MatchStatus.Equals("AutoEnd"))
            {
                Result = "A";
            }
            else if (match.MatchStatus.Equals("TeleInProgress")
                || match.MatchStatus.Equals("TelePaused")
                || match.MatchStatus.Equals("TeleEnd"))
            {
                Result = "T";
            }
            else
            {
                Result = "U";
            }
            return Result;

        }

    }
}
