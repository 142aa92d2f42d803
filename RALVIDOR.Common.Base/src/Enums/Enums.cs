/*
 * Defines the integer-backed enums shared across the program for alliances, app access, background
 * sync jobs, awards, championship qualification, driver station status, district ranking jobs,
 * announcements and note changes. Most members carry explicit values, so reordering them keeps
 * their numbers; ApiAuthorizationType has none, so its values follow declaration order.
 */
namespace RALVIDOR.Common.Base.Enums
{
    public enum AllianceParticipantType
    {
        /// <summary>
        /// Round1 to Round3 take 2 to 4, one above the round in their names, after Captain at 1.
        /// </summary>
        None = 0,
        Captain = 1,
        Round1 = 2,
        Round2 = 3,
        Round3 = 4,
        Backup = 5
    }

    public enum AllianceSelectionType
    {
        /// <summary>
        /// ThreeTeamWithBackups is 0, so it is the default selection type.
        /// </summary>
        ThreeTeamWithBackups = 0,
        FourTeam = 1
    }

    public enum AllianceType
    {
        None = 0,
        Red = 1,
        Blue = 2
    }

     /// <summary>
     /// Members take 0 through 6 in order, so UserNotFound is 0 and the default, and inserting a
     /// member renumbers every one after it.
     /// </summary>
     public enum ApiAuthorizationType
    {
        UserNotFound,
        UserFoundWrongToken,
        UserFoundAccountDisabled,
        UserFoundAccountSuspended,
        UserFoundNoAppAccess, 
        UserActiveTermsUseMissing,
        UserFoundAndActive
    }

    /// <summary>
    /// Order matters.
    /// </summary>
    public enum AppRoles
    {
        /// <summary>
        /// Because values rise with access, a check such as role &gt;= AppRoles.User holds for User
        /// and Administrator but not for ReadOnly or None.
        /// </summary>
        None = 0,
        ReadOnly = 1,
        User = 2,
        Administrator = 3
      }

    public enum AppTypes
    {
        None = 0,
        FTA = 1,
        FTAReadOnly = 2,
        RALVIDOR = 3,
        Audience = 4
    }

    public enum AtHomeSyncTypes
    {

        Cycle24 = 0,
        Cycle12 = 1,
        Cycle6 = 2,
        TeamSingleQueueEntry = 3,
        TeamSingleUpdateFromEntry = 4,
        TeamAllTeamAllChallenge = 5,
        TeamAllTeamSingleChallenge = 6,
        Judging_QueueAwardAssignmentEntriesValidate = 7,
        Judging_ValidateAwardAssignmentsFromEntry = 8,
        SkillsGroupRecalcRequest = 9,
        UsersCollateTeams = 10,
        UsersCollateJudgeAdvisors = 11,
        Users_CollateOtherUsers = 12,
        Users_EmailDigestSubmittedEntries = 13,
        Webhook_EntryUpdated = 14,
        Webhook_EntryResubmitted = 15,
        Webhook_UserUpdated = 16
    }

    /// <summary>
    /// The sbyte base lets Unknown be -1 and limits values to -128 through 127.
    /// </summary>
    public enum AvatarReviewType : sbyte
    {
        Unknown = -1,
        PendingReview = 0,
        Rejected = 1,
        Approved = 2,
        TeamDeleted = 3,
        FIRSTDeleted = 4
    }

    /// <summary>
    /// No member is 0, so default(AwardCultureType), like an unset field, is 0 and matches no named
    /// value; the qualification enums and EventNoteChangeTypes below also start at 1.
    /// </summary>
    public enum AwardCultureType
    {
        Chairmans = 1,
        EngineeringInspiration = 2,
        RookieAllStar = 3,
    }

    public enum AwardDayType
    {
        Unknown = 0,
        One = 1,
        Two = 2
    }

    public enum AwardType
    {
        ForTeam_Judged_AllTeams = 0,
        ForPerson = 1,
        ForTeam_NotJudged = 2,
        ForTeam_Judged_Safety = 3,
        ForTeam_Judged_RookieOnly = 4,
    }

    public enum BWUtilizationType
    {
        Low = 0,
        Medium = 1,
        High = 2,
        VeryHigh = 3
    }

    public enum CardStatusType
    {
        None = 0,
        Yellow = 1,
        Red = 2
    }

    public enum CmpDistrictQualReasonTypes
    {
        ManualOther = 1,
        DistrictEventChairmans = 2,
        DistrictPoints = 3,
        DistrictPointsGroupTwo = 4
    }

    public enum CmpPrequalTypes
    {
        OtherUnknown = 1,
        HallOfFame = 2,
        OriginalSustaining = 3,
        PreviousSeasonWinner = 4,
        PreviousSeasonChairmansFinalist = 5,
        PreviousSeasonEngInspirationWinner = 6
    }

    public enum CmpQualReasonTypes
    {
        ManualOther = 1,
        PreQualified = 2,
        RegionalEventWinner = 3,
        RegionalEventWildcard = 4,
        RegionalEventOther = 5,
        DCMPChairmans = 6,
        DCMPEngInsp = 7,
        DCMPRookieAS = 8,
        DCMPEventWinner = 9,
        DistrictPoints = 10,
        DistrictPointsGroupTwo = 11,
        Waitlist = 12
    }

    public enum DSConnectionStatusType
    {
        NotConnected = 0,
        ConnectedDSNotRunning = 1,
        ConnectedWaiting = 2,
        ConnectedWrongStation = 3,
        Connected = 4
    }

    /// <summary>
    /// The byte base limits values to 0 through 255; Good is 0 and so the default.
    /// </summary>
    public enum DSStationStatus : byte
    {
        Good = 0,
        Bad = 1,
        Waiting = 2,
        Unknown = 3
    }

    /// <summary>
    /// Nightly is 0 and so the value an unset field takes.
    /// </summary>
    public enum DistrictRankingSyncTypes
    {
        Nightly = 0,
        UpdateCreditEventsPerTeamForDistrict = 1,
        RecalculateRankingDetailsForTeam = 2,
        RecalculateTieBreaksForDistrict = 3,
        RecalculateTotalPointsRanksForDistrictEvent = 4,
        RecalculateTotalPointsRanksForDistrict = 5,
        RecalculateQualDcmpForDistrict = 6,
        RecalculateQualFcmpPlusDetailsForDistrict = 7,
    }

    public enum EventAnnouncementType
    {
        Default = 0,
        Green = 1,
        Yellow = 2,
        Red = 3
    }

    public enum EventNoteChangeTypes
    {
        Create = 1,
        Update = 2,
        Delete = 3
    }
}
