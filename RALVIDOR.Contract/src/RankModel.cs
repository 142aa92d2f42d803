namespace RALVIDOR.Contract
{
    public class RankModel
    {
        /// <summary>
        /// Current rank of the team in the event.
        /// </summary>
        public int Rank { get; set; }

        public int Team { get; set; }

        /// <summary>
        /// Number of wins.
        /// </summary>
        public int Wins { get; set; }

        /// <summary>
        /// Number of losses.
        /// </summary>
        public int Losses { get; set; }

        /// <summary>
        /// Number of ties.
        /// </summary>
        public int Ties { get; set; }

        /// <summary>
        /// RS, AvgScore, DQ and the sort fields are decimals so fractional values are kept. Played
        /// and the win, loss and tie counts stay whole numbers.
        /// </summary>
        public decimal RS { get; set; }

        public decimal AvgScore { get; set; }

        public int Played { get; set; }

        public decimal DQ { get; set; }

        public decimal Sort1 { get; set; }

        public decimal Sort2 { get; set; }

        public decimal Sort3 { get; set; }

        public decimal Sort4 { get; set; }

        public decimal Sort5 { get; set; }

        public decimal Sort6 { get; set; }
    }
}
