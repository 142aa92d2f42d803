namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    /// <summary>
    /// The part of an alliance's score calculator that does not depend on the season: fouls, the
    /// adjustment, totalling, reset and the score broadcast.
    /// </summary>
    public interface IAllianceGenericScoreCalculator
    {
        int FoulCount { get; set; }

        int TechFoulCount { get; set; }

        int AdjustPoints { get; set; }

        int AutoPoints { get; }

        int TeleopPoints { get; }

        int FoulPoints { get; }

        int TotalPoints { get; }

        void CalculateTotalPoints();

        void SendScoreChangedData();

        void Reset();
    }
}
