/*
 * Packs award data into delimited strings and unpacks it again: nominee lists, winner id/number
 * pairs, and judge token records. Each pair of ToString/FromString methods must agree on field
 * order and delimiters, since the readers split by position. It also builds judge advisor tokens
 * from a new Guid plus two random letters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using RALVIDOR.Common.Contract.Models;

namespace RALVIDOR.Common.Infrastructure.Services
{
    public static class AwardStringFormatService
    {
        private static char DELIMITER_NOMINEE = '|';
        private static char DELIMITER_FIELDS = ';';
        private static char DELIMITER_JUDGES = '|';

        public static string NomineesToString(List<AwardNomineeModel> nomineeList)
        {
            List<string> model = new List<string>();
            foreach (AwardNomineeModel nom in nomineeList.OrderBy(x => x.ItAwardId))
            {
                // Names are trimmed, and any '|' or ';' inside them becomes a space so the split
                // in NomineesFromString stays aligned. A blank name is stored as a placeholder
                // text instead of an empty field. Each entry reads id;last;first;Winner, so
                // "7;Doe;Ann;True" parses back with Boolean.Parse.
                string fname = (string.IsNullOrEmpty(nom.FirstName.Trim())) ? "(NoFirstName)" : nom.FirstName.Trim().Replace(DELIMITER_NOMINEE, ' ').Replace(DELIMITER_FIELDS, ' ');
                string lname = (string.IsNullOrEmpty(nom.LastName.Trim())) ? "(NoLastName)" : nom.LastName.Trim().Replace(DELIMITER_NOMINEE, ' ').Replace(DELIMITER_FIELDS, ' ');
                model.Add(string.Format("{0}{1}{2}{3}{4}{5}{6}", nom.ItAwardId, DELIMITER_FIELDS, lname, DELIMITER_FIELDS, fname, DELIMITER_FIELDS, nom.Winner));
            }
            return string.Join(DELIMITER_NOMINEE.ToString(), model);
        }

        public static List<AwardNomineeModel> NomineesFromString(string nomineesString, Guid RALVIDORTeamId, int teamNumber)
        {
            List<AwardNomineeModel> awardNominees = new List<AwardNomineeModel>();

            // An empty input yields no entries; each entry needs four fields.
            foreach (string nom in nomineesString.Split(new[] { DELIMITER_NOMINEE }, StringSplitOptions.RemoveEmptyEntries))
            {
                // The field order is id, last name, first name, winner, the same order
                // NomineesToString writes.
                string[] fields = nom.Split(DELIMITER_FIELDS);

                awardNominees.Add(new AwardNomineeModel
                {
                    RALVIDORTeamId = RALVIDORTeamId,
                    TeamNumber = teamNumber,
                    FirstName = fields[2],
                    LastName = fields[1],
                    ItAwardId = Convert.ToUInt32(fields[0]),
                    Winner = Boolean.Parse(fields[3])
                });
            }
            return awardNominees;
        }

        /// <summary>
        /// Each pair becomes "guid;number", and pairs are joined with '|', which
        /// WFAWinnerFromString splits in the same order.
        /// </summary>
        public static string WFAWinnerToString(List<Tuple<Guid, int>> winnerString)
        {
            List<string> model = new List<string>();
            foreach (Tuple<Guid, int> id in winnerString)
            {
                model.Add(string.Format("{0}{1}{2}", id.Item1, DELIMITER_FIELDS, id.Item2));
            }
            return string.Join(DELIMITER_NOMINEE.ToString(), model);
        }

        public static List<Tuple<Guid, int>> WFAWinnerFromString(string winnerString)
        {
            List<Tuple<Guid, int>> winnerIds = new List<Tuple<Guid, int>>();

            foreach (string id in winnerString.Split(new[] { DELIMITER_NOMINEE }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = id.Split(DELIMITER_FIELDS);
                Tuple<Guid, int> guidInt = new Tuple<Guid, int>(Guid.Parse(fields[0]), Int32.Parse(fields[1]));
                winnerIds.Add(guidInt);
            }
            return winnerIds;
        }

        public static string JudgeTokenAndRotatingToString(string accessToken, bool emailedToken, Guid? rotatingToken, string sessionIpId)
        {
            // string.Join writes a null rotating token as an empty field, so four fields are
            // always produced. For example ("abc", true, null, "s1") becomes "abc|True||s1".
            return string.Join(DELIMITER_NOMINEE.ToString(), accessToken, emailedToken, (rotatingToken != null) ? rotatingToken.ToString() : null, sessionIpId);
        }

        public static Tuple<string, bool, Guid?, string> JudgeTokenAndRotatingFromString(string valueString)
        {
            // This splits on DELIMITER_JUDGES while the writer joins with DELIMITER_NOMINEE; both
            // are '|', so the four fields line up. An empty emailed field reads as false, and an
            // empty rotating field reads as null.
            string[] fields = valueString.Split(DELIMITER_JUDGES);

            string accessToken = fields[0];
            string emailedString = fields[1];
            string rotatingString = fields[2];
            string sessionIdString = fields[3];

            string local_accessToken = accessToken;
            bool local_emailed = string.IsNullOrEmpty(emailedString) ? false : Boolean.Parse(emailedString);
            Guid? local_rotating = (!string.IsNullOrEmpty(rotatingString)) ? Guid.Parse(rotatingString) : (Guid?)null;
            string local_sessionId = sessionIdString;

            return new Tuple<string, bool, Guid?, string>(local_accessToken, local_emailed, local_rotating, local_sessionId);
        }

        public static string MakeJudgeAdvisorToken()
        {
            using (var rand = new RNGCryptoServiceProvider())
            {
                // Zeros in the hex digits become '6', so the token never contains a zero.
                string stringPrep = Guid.NewGuid().ToString().ToString().Replace("-", string.Empty).Replace("0", "6");
                // The token is 10 characters: "J", Guid digits 0-3, a random letter, Guid digits
                // 6-8, and another random letter. SecureNext returns 7 to 25, so adding 97 gives
                // 'h' to 'z'. After ToUpper these are 'H' to 'Z'.
                string response = "J" + stringPrep.Substring(0, 4) + ((char)(SecureNext(rand, 7, 26) + 97)).ToString() + stringPrep.Substring(6, 3) + ((char)(SecureNext(rand, 7, 26) + 97)).ToString();

                return response.ToUpper();
            }
        }

        private static int SecureNext(RandomNumberGenerator rng, int minValue, int maxValue)
        {
            byte[] bytes = new byte[4];
            rng.GetBytes(bytes);
            uint value = BitConverter.ToUInt32(bytes, 0);
            // Four random bytes form an unsigned value, and the modulo maps it into the range
            // minValue to maxValue - 1.
            return minValue + (int)(value % (uint)(maxValue - minValue));
        }

    }// end class

}// end namespace
