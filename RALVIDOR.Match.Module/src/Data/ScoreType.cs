/*
 * Score categories with implicit values: Bonus is 0, Penalty 1 and Score 2.
 */
namespace RALVIDOR.Match.Module.Data
{
    public enum ScoreType
    {
        Bonus,
        Penalty,
        Score
    }
}
