/*
 * Selects a button style by flow. PrimaryFlow (0) is the default value.
 */
namespace RALVIDOR.Base.Enums
{
    public enum FCUIButtonStyleType
    {
        PrimaryFlow,
        AlternateFlow,
        ExceptionFlow,
        PrimaryFlowHazard
    }
}
