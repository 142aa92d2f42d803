/*
 * Works out which phase of the at-home season is in effect from the current UTC time, and which
 * challenge kinds teams may use in that phase. It also builds the event codes, entry ids and team
 * names used for AwardForce, limits how often a team may request an entry sync, and offers an
 * in-place list shuffle. AtHomePhase and ChallengeIsOpenToTeams share one schedule: the first
 * simply drops the four flags from the second. GetEventCodeForGroup relies on GetChallengePrefix,
 * and AwardForceMakeEntryId relies on TeamNumberToStringLeadingZero. No static state is kept, so
 * results depend only on arguments and the clock.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;
using System;
using System.Collections.Generic;

namespace RALVIDOR.GameSpecific.S2021.AtHome
{
    public static class AtHomeHelper
    {
        #region AtHomePhase

        /// <summary>
        /// Determines what phase we are in as a convenience method
        /// </summary>
        /// <param name="atHomePhase"></param>
        public static void AtHomePhase(out AtHomePhaseTypes atHomePhase)
        {
            // The discards still run the full time check, so the phase always agrees with
            // ChallengeIsOpenToTeams at the moment of the call.
            ChallengeIsOpenToTeams(out atHomePhase, out bool _, out bool _, out bool _, out bool _);
        }

        /// <summary>
        /// Determines if the challenge is open to teams
        /// </summary>
        /// <param name="atHomePhase"></param>
        /// <param name="skillsOpen"></param>
        /// <param name="irhJudgingOpen"></param>
        /// <param name="gameDesignOpen"></param>
        /// <param name="innovationOpen"></param>
        public static void ChallengeIsOpenToTeams(out AtHomePhaseTypes atHomePhase, out bool skillsOpen, out bool irhJudgingOpen, out bool gameDesignOpen, out bool innovationOpen)
        {
            var easternTimeZone = "Eastern Standard Time";
            // The boundaries below are written as Eastern wall-clock times, so this zone is needed
            // to turn them into UTC.
            var easternTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(easternTimeZone);

            // ConvertTimeToUtc applies the zone's daylight-saving rules, so a winter boundary
            // moves by five hours and a daylight-time one by four, whatever zone the server runs
            // in.
            var preKickoffStart = TimeZoneInfo.ConvertTimeToUtc(new DateTime(2021, 1, 9, 12, 0, 0), easternTimeZoneInfo);
            var postKickoffPreOptInStart = TimeZoneInfo.ConvertTimeToUtc(new DateTime(2021, 2, 4, 12, 0, 0), easternTimeZoneInfo);
            var optInSubmitWindow1Start = TimeZoneInfo.ConvertTimeToUtc(new DateTime(2021, 3, 5, 15, 0, 0), easternTimeZoneInfo);
            var groupSplittingStart = TimeZoneInfo.ConvertTimeToUtc(new DateTime(2021, 3, 8, 15, 0, 0), easternTimeZoneInfo);
            var optInSubmitWindow2Start = TimeZoneInfo.ConvertTimeToUtc(new DateTime(2021, 4, 8, 15, 0, 0), easternTimeZoneInfo);

            // Each phase includes its start and excludes the next start, so a call exactly at a
            // boundary falls into the later phase.
            var utcNow = DateTime.UtcNow;
            // Phase 1
            if (utcNow < preKickoffStart)
            {
                atHomePhase = AtHomePhaseTypes.PreKickoff;
                skillsOpen = false;
                irhJudgingOpen = false;
                gameDesignOpen = false;
                innovationOpen = false;
            }
            // Phase 2
            else if (utcNow >= preKickoffStart && utcNow < postKickoffPreOptInStart)
            {
                atHomePhase = AtHomePhaseTypes.PostKickoffPreOptIn;
                skillsOpen = false;
                irhJudgingOpen = false;
                gameDesignOpen = false;
                innovationOpen = false;
            }
            // Phase 3
            else if (utcNow >= postKickoffPreOptInStart && utcNow < optInSubmitWindow1Start)
            {
                // The first submit window is the only phase that opens all four challenge kinds.
                atHomePhase = AtHomePhaseTypes.OptInSubmitWindow1;
                skillsOpen = true;
                irhJudgingOpen = true;
                gameDesignOpen = true;
                innovationOpen = true;
            }
            // Phase 4
            else if (utcNow >= optInSubmitWindow1Start && utcNow < groupSplittingStart)
            {
                // Group splitting sits between the two submit windows and closes every challenge.
                atHomePhase = AtHomePhaseTypes.GroupSplitting;
                skillsOpen = false;
                irhJudgingOpen = false;
                gameDesignOpen = false;
                innovationOpen = false;
            }
            // Phase 5
            else if (utcNow >= groupSplittingStart && utcNow < optInSubmitWindow2Start)
            {
                // In the second window only skills stays open; judging, game design and innovation
                // are closed.
                atHomePhase = AtHomePhaseTypes.OptInSubmitWindow2;
                skillsOpen = true;
                irhJudgingOpen = false;
                gameDesignOpen = false;
                innovationOpen = false;
            }
            // Closed
            else
            {
                // Anything at or after the second window's start is Closed, with every flag false.
                atHomePhase = AtHomePhaseTypes.Closed;
                skillsOpen = false;
                irhJudgingOpen = false;
                gameDesignOpen = false;
                innovationOpen = false;
            }
        }

        public static bool SkillsChallenge_IsTimeBased(ChallengesSkillsTypes component)
        {
            // Only these three skills components count as time-based; every other value returns
            // false.
            return component == ChallengesSkillsTypes.GalacticSearch || component == ChallengesSkillsTypes.AutoNav || component == ChallengesSkillsTypes.Hyperdrive;
        }

        #endregion

        #region AwardForce

        public static string GetChallengePrefix(ChallengesTypes type)
        {
            string prefix = string.Empty;
            // Judging and Skills share the IRH prefix, so both map to the same event code for a
            // given group.
            switch (type)
            {
                case ChallengesTypes.InfiniteRechargeAtHome_Judging:
                case ChallengesTypes.InfiniteRechargeAtHome_Skills:
                    prefix = "IRH"; // add this to the front of event code
                    break;
                case ChallengesTypes.GameDesignCompetition:
                    prefix = "GAM"; // add this to the front of event code
                    break;
                case ChallengesTypes.InnovationChallenge:
                    prefix = "INN"; // add this to the front of event code
                    break;
                default:
                    // TeamRalvidorStatus and any other value have no prefix and throw.
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            return prefix;
        }

        public static string GetEventCodeForGroup(ChallengesTypes type, GroupTypes? group)
        {
            // With no group, the code uses the fixed "CE" suffix, so GameDesignCompetition gives
            // "GAMCE".
            if (!group.HasValue)
            {
                return GetChallengePrefix(type) + "CE";
            }
            else
            {
                // With a group, GetGroupInfo runs before GetChallengePrefix, so a group lookup
                // happens even for a type that then throws.
                var groupInfo = GroupManager.GetGroupInfo(group.Value);
                return GetChallengePrefix(type) + groupInfo.GroupCode;
            }
        }

        #endregion

        #region AwardForceMake

        /// <summary>
        /// Determines if a team can request an entry sync
        /// The rule is once per 12 hours
        /// </summary>
        /// <param name="lastSyncRequest"></param>
        /// <returns></returns>
        public static bool TeamCanRequestEntrySync(DateTime? lastSyncRequest)
        {
            // A team that has never asked may always sync.
            if (!lastSyncRequest.HasValue)
            {
                return true;
            }
            else
            {
                // lastSyncRequest is subtracted from UtcNow, so it is expected in UTC. A request
                // made 10 hours ago gives false, and one made exactly 12 hours ago gives true,
                // because the test is >=.
                var timeSpan = DateTime.UtcNow - lastSyncRequest;
                var oneFreeSyncEveryTimeSpan = new TimeSpan(12, 0, 0);
                if (timeSpan >= oneFreeSyncEveryTimeSpan)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public static string TeamNumberToStringLeadingZero(int teamNumber)
        {
            string width = "0000";
            // "{0,4:0000}" pads to at least four digits without truncating: 42 gives "0042", 12345
            // stays "12345", and -5 gives "-0005".
            string outputFormat = "{0,4:" + width + "}";
            return string.Format(outputFormat, teamNumber);
        }

        public static string AwardForceMakeEntryId(bool isStagingOrDebug, ChallengesTypes challenge, int teamNumber, bool unofficialParticipant)
        {
            // The suffixes are appended in this order: team 42, skills, unofficial, staging gives
            // "SELVIBEX-Team0042-SKILL-Unofficial-TEST". A challenge not listed adds nothing, which
            // leaves "SELVIBEX-Team0042-".
            string id = $"SELVIBEX-Team{TeamNumberToStringLeadingZero(teamNumber)}-";
            switch (challenge)
            {
                case ChallengesTypes.InfiniteRechargeAtHome_Judging:
                    id += "IRH";
                    break;
                case ChallengesTypes.InfiniteRechargeAtHome_Skills:
                    id += "SKILL";
                    break;
                case ChallengesTypes.GameDesignCompetition:
                    id += "GDC";
                    break;
                case ChallengesTypes.InnovationChallenge:
                    id += "INNO";
                    break;
                case ChallengesTypes.TeamRalvidorStatus:
                    id += "Status";
                    break;
            }

            if (unofficialParticipant)
            {
                id += "-Unofficial";
            }

            // "-TEST" is always added last, so a staging id differs from the production id for the
            // same team, challenge and flag.
            if (isStagingOrDebug)
            {
                id += "-TEST";
            }

            return id;
        }

        public static string AwardForceMakeTeamFirstName(int teamNumber)
        {
            // The team number is not used; every team gets the same first name.
            return "FIRST Robotics Competition";
        }

        public static string AwardForceMakeTeamLastName(bool isStagingOrDebug, int teamNumber)
        {
            // Unlike the entry id, the number is not zero-padded: team 42 on staging gives "Team
            // 42 TEST".
            string name = $"Team {teamNumber}";

            if (isStagingOrDebug)
            {
                name += " TEST";
            }

            return name;
        }

        #endregion


        #region Shuffle

        /// <summary>
        /// This is a Fisher–Yates shuffle done in place. Because the caller supplies the Random,
        /// the same seed reproduces the same order. A list with zero or one item is left unchanged.
        /// </summary>
        public static void Shuffle<T>(this IList<T> list, Random rng)
        {
            // this shuffle is O(N) a slight improvement over O(N log N)
            int n = list.Count;
            while (n > 1)
            {
                n--;
                // Next(n + 1) returns a value from 0 to n inclusive, so the item may stay where it
                // is. Positions from n to the end are already settled and are never picked again.
                int k = rng.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        #endregion

    }
}
