namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Unknown is zero and values run gap-free to 11, so new kinds start at 12.
    /// </summary>
    public enum ResourceAssignmentTypes
    {
        Unknown = 0,
        RALVIDORSupport = 1,
        MechSupport = 2,
        CSASupport = 3,
        FTA = 4,
        HeadRef = 5,
        Scorekeeper = 6,
        LRI = 7,
        JudgeAdvisor = 8,
        Asset = 9, 
        OffSeasonEventSubmitter = 10,
        TruckRoute = 11
    }
}
