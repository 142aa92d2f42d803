namespace RALVIDOR.Common.Base.Enums
{
    public enum TeamDetailTypes
    {
        /// <summary>
        /// Zero is Unknown and values run 1 to 15 with no gaps, so new detail kinds start at 16.
        /// </summary>
        Unknown = 0,
        AwardsNomineesForWoodieFlowers = 1,
        AwardsWoodieFlowersWinner = 2,
        AwardsNomineesForDeansList = 3,
        AwardsAppliedForChairmans = 4,
        WebsiteTeamURL = 5, 
        RobotName = 6,
        CMPPreQualified = 7,
        SocialMedia_FB = 8,
        SocialMedia_Twitter = 9,
        SocialMedia_Instagram = 10,
        AnnouncementPublic_SummaryPage = 11,
        AnnouncementPublic_DetailPage_Green = 12,
        AnnouncementPublic_DetailPage_Red = 13,
        Avatar = 14,
        AtHomeEntrantSlug = 15
    }
}
