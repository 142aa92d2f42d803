namespace RALVIDOR.GameSpecific.S2019.Enums
{
    /// <summary>
    /// How well the team finished climbed at the end of the match
    /// </summary>
    public enum EndGameType : sbyte
    {
        /// <summary>
        /// Values 1 to 3 match the hab level number, so the value can be read as the level.
        /// </summary>
        Unknown = -1,
        None = 0,
        HabLevel1 = 1,
        HabLevel2 = 2,
        HabLevel3 = 3
    }
}
