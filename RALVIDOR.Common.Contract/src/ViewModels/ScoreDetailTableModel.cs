/*
 * Identifies one match's score detail by season, event id, tournament code, level and number, with
 * a video link and the six team numbers, each nullable so an empty station is null.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Contract.ViewModels
{
    public class ScoreDetailTableModel
    {
        public int Season { get; set; }

        public Guid RALVIDOREventId { get; set; }

        public string TournamentCode { get; set; }

        public TournamentLevel TourneyLevel { get; set; }

        public int MatchNumber { get; set; }

        public string VideoUrl { get; set; }

        public int? TeamBlue1 { get; set; }
        public int? TeamBlue2 { get; set; }
        public int? TeamBlue3 { get; set; }

        public int? TeamRed1 { get; set; }
        public int? TeamRed2 { get; set; }
        public int? TeamRed3 { get; set; }
    }
}
