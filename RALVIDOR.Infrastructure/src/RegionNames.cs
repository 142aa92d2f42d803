namespace RALVIDOR.Infrastructure
{
    /// <summary>
    /// Names of the shell's regions. Not sealed: each module derives its own RegionNames from it.
    /// </summary>
    public class RegionNames
    {
        public const string MainRegion = "MainRegion";
        public const string MainToolBarRegion = "MainToolBarRegion";
        public const string MainModalRegion = "MainModalRegion";
        public const string StatusRegion = "StatusRegion";
        public const string MainContentRegion = "MainContentRegion";
    }
}
