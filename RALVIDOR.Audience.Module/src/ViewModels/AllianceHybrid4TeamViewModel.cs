/*
 * Builds the display text for one alliance's team numbers and keeps a per-alliance list of layout
 * margins in step with it. The constructor fills nine margin slots with the default value.
 * BuildAllianceString looks up the alliance, joins its team numbers, and when IsCMPEvent is set,
 * widens that alliance's margin if it has a nonzero alternate team.
 */
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.Audience.Module.ViewModels
{
    public class AllianceHybrid4TeamViewModel: AllianceHybridViewModel
    {

        #region fields / properties

        private List<string> allianceMarginString;

        public List<string> AllianceMarginString
        {
            get { return allianceMarginString; }
            set { SetProperty(ref allianceMarginString, value); }
        }

        private string defaultAllianceMargin = "75,2,0,0";
        private string fourTeamAllianceMargin = "105,2,0,0";
        /// <summary>
        /// Backing array indexed directly by alliance number, so only numbers 0 to 8 fit;
        /// AllianceMarginString is given list copies of it.
        /// </summary>
        private string[] _allianceMargins;

        #endregion


        #region constructor

        public AllianceHybrid4TeamViewModel()
        {

            _allianceMargins = new string[9];

            for (int i = 0; i < 9; i++)
            {
                _allianceMargins[i] = defaultAllianceMargin;
            }

            AllianceMarginString = _allianceMargins.ToList();
        }

        #endregion


        /// <summary>
        /// Returns an empty string for null or zero; otherwise the optional separator, the number
        /// and an optional CRLF, e.g. ("-", true, false, 254) gives "-254\r\n".
        /// </summary>
        public string makeStr(string separator, bool newline, bool skipSeparator, int? number)
        {
            return number == null
                ? ""
                : number == 0
                ? ""
                : (skipSeparator ? "" : separator) + number.Value.ToString() + (newline ? "\r\n" : "");
        }

        public override string BuildAllianceString(int AllianceNumberParam)
        {
            string buildString = "";

            var item = AllianceList.FirstOrDefault(a => a.AllianceNumber == AllianceNumberParam);
            if (item == null)
            {
                buildString = "";
                return buildString;
            }

            // With a nonzero alternate, the first-round number ends the line and the second-round
            // number starts the next line without a dash, e.g. first 200 and second 300 give
            // "-200\r\n300"; without an alternate they give "-200-300".
            buildString =

            makeStr("", item.CaptainTeamNumber) +
            makeStr("-", item.AlternateTeamNumber.HasValue && item.AlternateTeamNumber.Value != 0, false, item.FirstRoundTeamNumber) +
            makeStr("-", false, item.AlternateTeamNumber.HasValue && item.AlternateTeamNumber.Value != 0, item.SecondRoundTeamNumber) ;

            if (IsCMPEvent)
            {
                buildString += makeStr("-", item.AlternateTeamNumber);

                if (item.AlternateTeamNumber != null && item.AlternateTeamNumber.Value != 0)
                {
                    // ToList builds a new list each time, so the setter is handed a different
                    // object from the one it already holds.
                    _allianceMargins[AllianceNumberParam] = fourTeamAllianceMargin;
                    AllianceMarginString = _allianceMargins.ToList();
                }
                else
                {   
                    _allianceMargins[AllianceNumberParam] = defaultAllianceMargin;
                    AllianceMarginString = _allianceMargins.ToList();
                }
            }
          

            return buildString;
        }

    }
}
