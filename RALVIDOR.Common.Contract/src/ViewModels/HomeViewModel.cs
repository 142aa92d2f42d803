/*
 * Holds three status strings, one each for practice, qualification and playoff play.
 */
namespace RALVIDOR.Common.Contract.ViewModels
{
    public class HomeViewModel
    {
        public string PracticeStatus { get; set; }
        public string QualificationStatus { get; set; }
        public string PlayoffStatus { get; set; }
    }
}
