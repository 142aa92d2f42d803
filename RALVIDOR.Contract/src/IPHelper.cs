/*
 * Maps a team number onto the middle two octets of a dotted IPv4 string, and back. FormatIntoIP
 * puts the last two digits in the third octet and the digits before them in the second. A
 * five-digit number's leading digit is folded in by adding 100 to one or both octets.
 * TeamNumberFromIP reads that back as 2 (second), 1 (third) or 3 (both).
 */
using System.Runtime.InteropServices.ComTypes;

namespace RALVIDOR.Contract
{
    public static class IPHelper
    {
        public static string FormatIntoIP(int baseId, int teamId, int deviceId)
        {
            string firstOctet = baseId.ToString();
            string secondOctet = "";
            string thirdOctet = "";
            string teamText = teamId.ToString();
            if (teamText.Length > 4)
            {
                if (teamId > 29999)
                {
                    // Example: 31234 gives second octet "112" and third 134, which reads back as
                    // 3*10000 + 12*100 + 34.
                    secondOctet = "1" + teamText.Substring(1, 2);
                    thirdOctet = (100 + int.Parse(teamText.Substring(teamText.Length - 2, 2))).ToString();
                }
                else if (teamId > 19999)
                {
                    secondOctet = "1" + teamText.Substring(1, 2);
                    thirdOctet = int.Parse(teamText.Substring(teamText.Length - 2, 2)).ToString();
                }
                else if (teamId > 9999)
                {
                    secondOctet = teamText.Substring(1, 2);
                    thirdOctet = (100 + int.Parse(teamText.Substring(teamText.Length - 2, 2))).ToString();
                }
            }
            else if (teamText.Length > 3)
            {
                secondOctet = teamText.Substring(0, 2);
                // Parsing drops a leading zero, so 1205 gives "12.5", which still reads back as
                // 12*100 + 5.
                thirdOctet = int.Parse(teamText.Substring(teamText.Length - 2, 2)).ToString();
            }
            else if (teamText.Length > 2)
            {
                secondOctet = teamText.Substring(0, 1);
                thirdOctet = int.Parse(teamText.Substring(teamText.Length - 2, 2)).ToString();
            }
            else
            {
                // Numbers of one or two digits sit wholly in the third octet.
                secondOctet = "0";
                thirdOctet = teamText;
            }

            string fourthOctet = deviceId.ToString();
            string IP = firstOctet + "." + secondOctet + "." + thirdOctet + "." + fourthOctet;
            return IP;
        }

        public static int TeamNumberFromIP(System.Net.IPAddress addressParam)
        {
            // The second and third octets hold the team number; the last octet is the device.
            byte[] ipBytes = addressParam.GetAddressBytes();
            int secondOctet = ipBytes[1];
            int thirdOctet = ipBytes[2];
            int leadingDigit = 0;
            if (secondOctet > 99) { secondOctet -= 100; leadingDigit += 2; }
            if (thirdOctet > 99) { thirdOctet -= 100; leadingDigit += 1; }
            return (leadingDigit * 10000) + (secondOctet * 100) + thirdOctet;
        }
    }
}
