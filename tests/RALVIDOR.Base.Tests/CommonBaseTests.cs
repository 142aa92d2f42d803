using System.Collections.Generic;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Base.Helpers;
using RALVIDOR.Common.Base.WebResources.Extensions;
using Xunit;

namespace RALVIDOR.Base.Tests
{
    public class CommonBaseTests
    {
        [Fact]
        public void SerializationHelperRoundTripsCompressedBlobs()
        {
            var logs = new Dictionary<string, int> { ["Red1"] = 254, ["Blue3"] = 1114 };
            var blob = SerializationHelper.ToByteArray(logs);
            Assert.Equal(new byte[] { 0x1f, 0x8b }, new[] { blob[0], blob[1] });
            Assert.Equal(logs, SerializationHelper.FromByteArray<Dictionary<string, int>>(blob));
            Assert.Equal(new[] { 3, 5 }, SerializationHelper.FromByteArray<int[]>(SerializationHelper.ToByteArray(new[] { 3, 5 })));
            Assert.Null(SerializationHelper.FromByteArray<int[]>(SerializationHelper.ToByteArray<int[]>(null)));
        }

        [Theory]
        [InlineData(TournamentLevel.None, null, 7, "Match Test")]
        [InlineData(TournamentLevel.Qualification, null, 12, "Qualification 12")]
        [InlineData(TournamentLevel.Playoff, null, 1, "Unknown")]
        [InlineData(TournamentLevel.Playoff, PlayoffSizeTypes.EightAlliance, 9, "Quarterfinal Tiebreaker 1")]
        [InlineData(TournamentLevel.Playoff, PlayoffSizeTypes.EightAlliance, 19, "Final 1")]
        [InlineData(TournamentLevel.Playoff, PlayoffSizeTypes.EightAlliance, 23, "Overtime 2")]
        [InlineData(TournamentLevel.Playoff, PlayoffSizeTypes.SixteenAlliance, 17, "Octofinal Tiebreaker 1")]
        public void MatchNamesFollowTheTournamentLevel(TournamentLevel level, PlayoffSizeTypes? size, int match, string name)
        {
            Assert.Equal(name, RALVIDORStaticValues.WLTGame_MatchNumberAndLevelToDescription(match, level, size, TournamentType.Regional));
        }

        [Fact]
        public void PlayoffMatchCountsLeaveOutOvertime()
        {
            Assert.Equal(21, RALVIDORStaticValues.NumberOfPlayoffMatches(PlayoffSizeTypes.EightAlliance));
            Assert.Equal(45, RALVIDORStaticValues.NumberOfPlayoffMatches(PlayoffSizeTypes.SixteenAlliance));
        }

        [Theory]
        [InlineData("https://www.youtube.com/watch?v=dQw4w9WgXcQ", "https://www.youtube.com/embed/dQw4w9WgXcQ")]
        [InlineData("https://www.youtube.com/watch?v=dQw4w9WgXcQ&t=95s", "https://www.youtube.com/embed/dQw4w9WgXcQ")]
        public void WebcastWatchUrlsBecomeEmbedUrls(string url, string embed)
        {
            Assert.Equal(embed, WebcastVideoUrlToEmbed.Convert(url));
        }
    }
}
