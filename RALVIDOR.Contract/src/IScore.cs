/*
 * Declares the scoring contract. Its methods reset and calculate the auto winner, winner, score
 * and final score, and set or reset seeding and coopertition values. Its settable properties hold
 * each alliance's score, adjustment, bonus, penalty and final score, and the winners are held as
 * strings.
 */
namespace RALVIDOR.Contract
{
    public interface IScore
    {
        void ResetScore();
        void CalculateAutoWinner();
        void CalculateWinner();
        void CalculateScore();
        void CalculateFinalScore();
        void SetTeamCoopertitionScore();
        void SetSeedingScore();
        void ResetSeedingScore();
        void ResetCoopertitionScore();

        #region Public Properties
        int RedScore { get; set; }
        int BlueScore { get; set; }
        int AdjustRedScore { get; set; }
        int AdjustBlueScore { get; set; }
        int RedBonusScore { get; set; }
        int BlueBonusScore { get; set; }
        int RedPenalty { get; set; }
        int BluePenalty { get; set; }
        string AutoWinner { get; set; }
        string Winner { get; set; }
        int RedFinalScore { get; set; }
        int BlueFinalScore { get; set; }
        #endregion
    }
}
