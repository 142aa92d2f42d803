namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Only Default is explicit. The rest count up from 1 in listed order.
    /// </summary>
    public enum ResourceTypes
    {
        Default = 0,
        Ppl_Volunteer,
        Ppl_RALVIDORStaff,
        Ppl_MechStaff,
        Ppl_CSAStaff,
        TruckRoute,
        Scorpion33,
        Laptop_FTA,
        MechanicalSet,
        WebcastUnit,
        SlackChannel
    }
}
