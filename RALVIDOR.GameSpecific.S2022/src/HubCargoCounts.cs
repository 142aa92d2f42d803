namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// Cargo counts of the lower and upper hub. Both levels exist from construction, so callers can
    /// write e.g. Upper.Near++ at once.
    /// </summary>
    public class HubCargoCounts
    {
        public HubLevel Lower { get; set; } = new HubLevel();
        public HubLevel Upper { get; set; } = new HubLevel();

        /// <summary>
        /// Sets every count of both levels back to 0, in place, so references to the levels stay
        /// valid.
        /// </summary>
        public void Reset()
        {
            foreach (var level in new[] { Lower, Upper })
            {
                level.Near = level.Far = level.Blue = level.Red = level.Total = 0;
            }
        }
    }
}
