namespace RALVIDOR.Common.Base.Enums
{
    public enum EventNoteResolutionTypes
    {
        Open = 1,
        Resolved = 5,
        NotApplicable = 99
    }

    /// <summary>
    /// Values are explicit and gapped, so give new issue kinds unused numbers and never renumber
    /// existing members.
    /// </summary>
    public enum EventNoteIssueTypes
    {
        RoboRioIssue = 1,
        DSIssue = 5,
        NoRobot = 10,
        RadioIssue = 15,
        RobotPwrIssue = 20,
        OtherRobotIssue = 25,
        VenueIssue = 26,
        ElectricalIssue = 27,
        MechanicalIssue = 28,
        VolunteerIssue = 29,
        Other = 30
    }

    public enum EventNoteRevisionResult
    {
        Match = 0,
        NotActiveEvent = 1,
        NoteRevisionMismatch = 2,
        NoteEventMismatch = 3
    }

    public enum EventNoteTypes
    {
        FTAEvent = 1,
        FTAMatch = 2,
        FTATeamIssue = 3,
        FTAAppUsageData = 4,
        FTATeam = 5,
        RALVIDORAllianceTimeout = 10,
        RALVIDORMatchMaker = 11,
        Staff = 15
    }
}
