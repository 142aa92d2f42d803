namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Values run 0 to 2 and are not the node counts in the names.
    /// </summary>
    public enum LightStringSizeType
    {
        Nodes17 = 0,
        Nodes30 = 1, 
        Nodes45 = 2
    }
}
