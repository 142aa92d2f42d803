/*
 * Report row for cards given in a match: description, match number and play number, then four
 * fields for each of three red and three blue stations. Each station carries a nullable team
 * number and three text fields for the surrogate marker, the card in this match and the card in
 * effect, so the row holds 27 properties.
 */
namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class CardsViewModel
    {
        public string Description { get; set; }
        public int? MatchNumber { get; set; }
        public int? PlayNumber { get; set; }
        public int? RedStation1TeamNumber { get; set; }
        public string RedStation1IsSurrogate { get; set; }
        public string RedStation1CardMatch { get; set; }
        /// <summary>
        /// CardMatch and CardEffective are separate strings, so the card shown for a match can
        /// differ from the card in effect for that team.
        /// </summary>
        public string RedStation1CardEffective { get; set; }
        public int? RedStation2TeamNumber { get; set; }
        public string RedStation2IsSurrogate { get; set; }
        public string RedStation2CardMatch { get; set; }
        public string RedStation2CardEffective { get; set; }
        public int? RedStation3TeamNumber { get; set; }
        public string RedStation3IsSurrogate { get; set; }
        public string RedStation3CardMatch { get; set; }
        public string RedStation3CardEffective { get; set; }
        public int? BlueStation1TeamNumber { get; set; }
        public string BlueStation1IsSurrogate { get; set; }
        public string BlueStation1CardMatch { get; set; }
        public string BlueStation1CardEffective { get; set; }
        public int? BlueStation2TeamNumber { get; set; }
        public string BlueStation2IsSurrogate { get; set; }
        public string BlueStation2CardMatch { get; set; }
        public string BlueStation2CardEffective { get; set; }
        public int? BlueStation3TeamNumber { get; set; }
        public string BlueStation3IsSurrogate { get; set; }
        public string BlueStation3CardMatch { get; set; }
        public string BlueStation3CardEffective { get; set; }
    }
}
