/*
 * Answers a challenge by prefixing the current UTC day of year; for example, day 45 with challenge
 * abc encodes "45abc" as Base64.
 */
using System;
using System.Text;

namespace RALVIDOR.Common.Infrastructure.Services
{
    public static class RALVIDOR_Api_Challenge
    {
        public static string GetChallengeAnswer(string challenge)
        {
            string base64 = DateTime.UtcNow.DayOfYear.ToString();

            return Convert.ToBase64String(Encoding.ASCII.GetBytes(base64 + challenge));
        }
    }
}
