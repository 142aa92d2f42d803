using System;
using System.Security.Cryptography;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Contract.Services
{
    /// <summary>
    /// Makes a new random WPA key on each read: 16 letters and digits (WPA takes 8 to 63
    /// characters; the EventParticipant.WPAKey column holds 24). Look-alike characters are left out.
    /// </summary>
    public class WifiPasswordService : IWifiPasswordService
    {
        private const int PasswordLength = 16;
        private const string Characters = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz23456789";

        public String NextPassword
        {
            get
            {
                var bytes = new byte[PasswordLength];
                using (var rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(bytes);
                }
                var chars = new char[PasswordLength];
                for (int i = 0; i < PasswordLength; i++)
                {
                    chars[i] = Characters[bytes[i] % Characters.Length];
                }
                return new String(chars);
            }
        }
    }
}
