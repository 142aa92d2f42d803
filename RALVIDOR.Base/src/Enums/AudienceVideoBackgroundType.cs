/*
 * Chooses the video background, with display text in each Description attribute. Values start at
 * 1, so zero names no member.
 */
using System.ComponentModel;

namespace RALVIDOR.Base.Enums
{
    public enum AudienceVideoBackgroundType
    {
        [Description("Chroma Background")]
        ChromaBackground = 1,

        [Description("Ranking Display")]
        RankingDisplay = 2
    }
}
