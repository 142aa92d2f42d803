/*
 * Lists the categories of score with implicit values 0 to 8. None (0) is the default.
 */
namespace RALVIDOR.Base.Enums
{
    public enum ScoreTypes
    {
        None,
        Component,
        Score,
        Bonus,
        Penalty,
        Final,
        Autonomous,
        Teleop,
        Coopertition
    }
}
