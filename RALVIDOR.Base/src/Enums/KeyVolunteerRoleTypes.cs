/*
 * Volunteer roles numbered 0 to 5, so an uninitialised value reads as FTA.
 */
namespace RALVIDOR.Base.Enums
{
    public enum KeyVolunteerRoleTypes
    {
        FTA = 0,
        RALVIDORSupport = 1,
        CSASupport = 2,
        MechSupport = 3,
        Scorekeeper = 4,
        HeadRef = 5
    }
}
