namespace RALVIDOR.GameSpecific.S2019.Enums
{
    /// <summary>
    /// Possible pre-match cargo bay state on the field
    /// </summary>
    public enum BayPreMatchType : sbyte
    {
        /// <summary>
        /// There is no None value; a pre-match bay holds either a panel or cargo, and 0 is not a
        /// defined member.
        /// </summary>
        Unknown = -1,
        Panel = 1,
        Cargo = 2
    }
}
