/*
 * Enumerations that classify the at-home challenges, the phases of the at-home schedule, and the
 * area, region, district mode and entry type used when assigning awards.
 */
namespace RALVIDOR.GameSpecific.S2021.AtHome.Enums
{
    /// <summary>
    /// There is no Unknown member here, so the default value 0 is GalacticSearch, and an unset
    /// field of this type reads as that challenge.
    /// </summary>
    public enum ChallengesSkillsTypes
    {
        GalacticSearch,
        AutoNav,
        Hyperdrive,
        InterstellarAccuracy,
        PowerPort
    }

    public enum AtHomePhaseTypes
    {
        Unknown,
        PreKickoff,
        PostKickoffPreOptIn,
        OptInSubmitWindow1,
        GroupSplitting,
        OptInSubmitWindow2,
        Closed
    }

    /// <summary>
    /// Unknown is 0, so an unset region reads as Unknown. Values are positional, so inserting a
    /// member shifts every later value that is stored or sent as an integer.
    /// </summary>
    public enum AwardRegionTypes
    {
        Unknown,
        CSA,
        CAE,
        CHI,
        FLO,
        GCV,
        GLA,
        GSD,
        GSF,
        ILL,
        MEX,
        MPL,
        MOK,
        NYQ,
        PAC,
        RMT,
        SOE,
        SOA,
        SOW,
        TUR,
        UMD,
        UOR,
        WIS,
        CHS,
        FIN,
        ISR,
        FIM,
        FIT,
        FMA,
        FNC,
        NEF,
        ONT,
        PNW,
        PCH,
        CHS_DCMP,
        FIN_DCMP,
        ISR_DCMP,
        FIM_DCMP,
        FIT_DCMP,
        FMA_DCMP,
        FNC_DCMP,
        NEF_DCMP,
        ONT_DCMP,
        PNW_DCMP,
        PCH_DCMP
    };

    // applicable to 'DIST' area only
    public enum AwardDistrictModeTypes
    {
        Unknown, // 'GEO' areas
        DE, // 'DE' means District Event.
        DCMP // 'DCMP' means District Championship.
    }

    public enum AwardAreaTypes
    {
        Unknown, // AtHome
        GEO,     // Geographically-based Regional Championships
        DIST     // District Championships
    };

    public enum AwardEntryTypes
    {
        Unknown,
        AtHome,
        Traditional
    }
}
