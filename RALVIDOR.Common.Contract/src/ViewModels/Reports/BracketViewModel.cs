/*
 * Report row for a playoff bracket as 28 strings: four quarterfinals (QF1 to QF4), two semifinals
 * (SF1, SF2) and one final (F1). Each match has an alliance label and a team list for red and for
 * blue, so each match adds four strings and every value arrives already formatted as text.
 */
namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class BracketViewModel
    {
        public string QF1_Red_Alliance { get; set; }
        public string QF1_Red_TeamList { get; set; }
        public string QF1_Blue_Alliance { get; set; }
        public string QF1_Blue_TeamList { get; set; }
        public string QF2_Red_Alliance { get; set; }
        public string QF2_Red_TeamList { get; set; }
        public string QF2_Blue_Alliance { get; set; }
        public string QF2_Blue_TeamList { get; set; }
        public string QF3_Red_Alliance { get; set; }
        public string QF3_Red_TeamList { get; set; }
        public string QF3_Blue_Alliance { get; set; }
        public string QF3_Blue_TeamList { get; set; }
        public string QF4_Red_Alliance { get; set; }
        public string QF4_Red_TeamList { get; set; }
        public string QF4_Blue_Alliance { get; set; }
        public string QF4_Blue_TeamList { get; set; }
        public string SF1_Red_Alliance { get; set; }
        public string SF1_Red_TeamList { get; set; }
        public string SF1_Blue_Alliance { get; set; }
        public string SF1_Blue_TeamList { get; set; }
        public string SF2_Red_Alliance { get; set; }
        public string SF2_Red_TeamList { get; set; }
        public string SF2_Blue_Alliance { get; set; }
        public string SF2_Blue_TeamList { get; set; }
        public string F1_Red_Alliance { get; set; }
        public string F1_Red_TeamList { get; set; }
        public string F1_Blue_Alliance { get; set; }
        public string F1_Blue_TeamList { get; set; }
    }
}
