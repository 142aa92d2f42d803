namespace RALVIDOR.GameSpecific.S2019.Enums
{
    /// <summary>
    /// Possible cargo bay state on the field
    /// </summary>
    public enum BayScoringType : sbyte
    {
        Unknown = -1,
        None = 0,
        Panel = 1,
        /// <summary>
        /// PanelAndCargo sits between Panel and Cargo, so the values do not order by content.
        /// </summary>
        PanelAndCargo = 2,
        Cargo = 3
    }
}
