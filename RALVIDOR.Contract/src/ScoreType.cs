namespace RALVIDOR.Contract
{
    /// <summary>
    /// Which score I/O the field counts (Properties.Settings.ScoreType holds it as int): red I/O under
    /// Competition, blue under Practice, both under None.
    /// </summary>
    public enum ScoreType
    {
        None = 0,
        Practice = 1,
        Competition = 2
    }
}
