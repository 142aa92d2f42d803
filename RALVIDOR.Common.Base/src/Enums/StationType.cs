namespace RALVIDOR.Common.Base.Enums
{
    public enum StationType
    {
        /// <summary>
        /// Each station's value equals its number. None is zero.
        /// </summary>
        None = 0,
        Station1 = 1, 
        Station2 = 2,
        Station3 = 3
    }
}
