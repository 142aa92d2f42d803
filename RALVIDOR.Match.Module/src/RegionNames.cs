#region Header

#endregion

namespace RALVIDOR.Match.Module
{
    /// <summary>
    /// List of region names used as placeholders in the UI shell.
    /// </summary>
    public class RegionNames : RALVIDOR.Infrastructure.RegionNames
    {
        /// <summary>
        /// Each value equals its constant's name, and regions are registered and looked up by this
        /// exact string, so renaming one side alone breaks the match.
        /// </summary>
        public const string TabDefaultsRegion = "TabDefaultsRegion";
        public const string TabScheduleRegion = "TabScheduleRegion";
        public const string TabStatusRegion = "TabStatusRegion";
        public const string TabScoreRegion = "TabScoreRegion";
        public const string TabMessageRegion = "TabMessageRegion";
        public const string TabFCUIRegion = "TabFCUIRegion";
        public const string VideoSwitcherRegion = "VideoSwitcherRegion";
    }
}
