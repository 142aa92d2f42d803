/*
 * Captures where one match stands (its lifecycle state, number, play number and tournament level)
 * as a data contract with private setters. Callers either pass the state directly or pass a Match
 * row, in which case the state is derived from which of the row's timestamps are set. After
 * construction values change only through deserialization, and Clone copies all four into a new
 * instance.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataModel.TablesV1;
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Common.Contract
{
    [DataContract]
    public class MatchStatusInfo : ICloneable
    {
        /// <summary>
        /// Private and parameterless, used by Clone's object initializer; the data contract
        /// serializer does not run constructors when it rebuilds an instance.
        /// </summary>
        MatchStatusInfo () { }
        public MatchStatusInfo(
            MatchStateType matchStateParam,
            TournamentLevel levelParam,
            int matchNumberParam,
            int playNumberParam)
        {
            this.MatchState = matchStateParam;
            Level  = levelParam;
            MatchNumber = matchNumberParam;
            PlayNumber = playNumberParam;
        }

        public MatchStatusInfo(
            Match matchInfo, 
            TournamentLevel level, 
            int matchNumber)
        {
            // matchInfo must not be null, since its timestamps are read here and its PlayNumber
            // below.
            this.MatchState = GetCurrentMatchState(matchInfo);
            Level  = level;
            MatchNumber = matchNumber;
            PlayNumber = matchInfo.PlayNumber;
        }


        [DataMember(Name="P1")]
        public MatchStateType MatchState { get; private set; }

        [DataMember(Name = "P2")]
        public int MatchNumber { get; private set; }

        [DataMember(Name = "P3")]
        public int PlayNumber { get; private set; }

        [DataMember(Name = "P4")]
        public TournamentLevel Level { get; private set; }

        public object Clone()
        {
            // All four values are enums or ints, so the copy shares no state with the original.
            MatchStatusInfo clone = new MatchStatusInfo()
            {
                MatchState = this.MatchState,
                MatchNumber = this.MatchNumber,
                PlayNumber = this.PlayNumber,
                Level = this.Level
            };

            return clone;
        }

        /// <summary>
        /// Checks run in lifecycle order and each later stamp overwrites the result, so the latest
        /// set stamp wins. Example: AutoStartTime and TeleopStartTime set with AutoEndTime null
        /// gives MatchTeleop. Reordering the checks changes the answer.
        /// </summary>
        private MatchStateType GetCurrentMatchState (Match match)
        {
            // Returned unchanged when every checked timestamp is null.
            MatchStateType currentMatchState = MatchStateType.WaitingForPrestart;

            if (match.InitialPreStartTime != null)
            {
                currentMatchState = MatchStateType.Prestarting;
            }

            if (match.FinalPreStartTime != null)
            {
                currentMatchState = MatchStateType.WaitingForMatchStart;
            }

            if (match.AutoStartTime != null)
            {
                currentMatchState = MatchStateType.MatchAuto;
            }

            if (match.AutoEndTime != null)
            {
                currentMatchState = MatchStateType.MatchTransition;
            }

            if (match.TeleopStartTime != null)
            {
                currentMatchState = MatchStateType.MatchTeleop;
            }

            if (match.TeleopEndTime != null)
            {
                currentMatchState = MatchStateType.WaitingForCommit;
            }

            // RefCommitTime is checked last, so once it is set the result is WaitingForPostResults
            // whatever the earlier stamps hold.
            if (match.RefCommitTime != null)
            {
                currentMatchState = MatchStateType.WaitingForPostResults;
            }

            return currentMatchState;
        }
    }
}
