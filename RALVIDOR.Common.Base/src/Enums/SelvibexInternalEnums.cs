namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Values are implicit, so inserting a page renumbers every page after it.
    /// </summary>
    public enum SelvibexInternalPage
    {
        Avatar,
        Awards,
        CentralSettings,
        DataAdmin,
        OffSeasonEvent,
        RestrictedParticipants,
        DistrictRankings,
        EmailAdmin,
        EventList,
        EventReporting,
        Event,
        Home,
        Live,
        ITDBSync,
        MatchStationLog,
        Provisioning,
        Resources,
        ResourceAssignments,
        RobotVersions,
        RolePermissions,
        SlackAdmin,
        Statistics,
        EventSchedule,
        TruckTracking
    }

    /// <summary>
    /// Admin is zero and None is last, so an unset role is Admin, not None.
    /// </summary>
    public enum SelvibexInternalUserRole
    {
        Admin,
        RalvidorSupport,
        MechSupport,
        Logistics,
        TeamExperience,
        SupportAdmin,
        SelvibexDirector,
        View,
        None
    }
}
