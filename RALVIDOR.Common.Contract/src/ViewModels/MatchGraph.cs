/*
 * Gathers one match's identity, the team number at each of the six alliance stations and each
 * station's log samples for graphing. Team numbers are nullable, so an empty station is null.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Contract.ViewModels
{
    public class MatchGraph
    {
        public Guid MatchId { get; set; }
        public TournamentLevel Level { get; set; }
        public int MatchNumber { get; set; }
        public int PlayNumber { get; set; }

        public Int32? BlueStation1TeamNumber { get; set; }
        public Int32? BlueStation2TeamNumber { get; set; }
        public Int32? BlueStation3TeamNumber { get; set; }
        public Int32? RedStation1TeamNumber { get; set; }
        public Int32? RedStation2TeamNumber { get; set; }
        public Int32? RedStation3TeamNumber { get; set; }

        /// <summary>
        /// Each array pairs with the station team number of the same name; an array can be null,
        /// and nothing here ties its length to the match.
        /// </summary>
        public MatchGraphDetailViewModel[] BlueStation1LogData { get; set; }
        public MatchGraphDetailViewModel[] BlueStation2LogData { get; set; }
        public MatchGraphDetailViewModel[] BlueStation3LogData { get; set; }
        public MatchGraphDetailViewModel[] RedStation1LogData { get; set; }
        public MatchGraphDetailViewModel[] RedStation2LogData { get; set; }
        public MatchGraphDetailViewModel[] RedStation3LogData { get; set; }
    }
}
