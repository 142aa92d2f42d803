/*
 * Read-only point totals for one alliance: autonomous, teleop, fouls and overall.
 */
namespace RALVIDOR.GameSpecific.S2018.Interfaces
{
    public interface IAllianceScoringService
    {
        int AutoPoints { get; }
        int TeleopPoints { get; }
        int FoulPoints { get; }
        int TotalPoints { get; }
    }
}
