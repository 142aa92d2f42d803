namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// Cargo counted at one hub level, per exit (near, far, blue, red), plus a total.
    /// </summary>
    public class HubLevel
    {
        public int Near { get; set; }
        public int Far { get; set; }
        public int Blue { get; set; }
        public int Red { get; set; }
        public int Total { get; set; }
    }
}
