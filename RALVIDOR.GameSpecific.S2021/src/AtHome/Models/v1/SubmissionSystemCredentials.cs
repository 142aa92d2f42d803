/*
 * Login details for the submission system, with a stored password and the times of the last
 * password generation and of the credentials email. The original and current emails are tracked
 * apart so a later change of address shows up.
 */
using Newtonsoft.Json;
using System;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models.v1
{
    public class SubmissionSystemCredentials
    {
        private string loginEmailOriginal;

        public string UserSlugId { get; set; }

        public string LoginEmailOriginal
        {
            get => loginEmailOriginal;
            // Setting the original email also overwrites LoginEmailCurrent. Any writer, a
            // deserializer included, must therefore set the original before the current value, or
            // the current one is lost.
            set
            {
                loginEmailOriginal = value;
                LoginEmailCurrent = value;
            }
        }

        public string LoginEmailCurrent { get; set; }

        /// <summary>
        /// Ordinary string comparison, case-sensitive. It is true only after LoginEmailCurrent is
        /// set to something other than the original.
        /// </summary>
        [JsonIgnore]
        public bool UserChangedEmailAddress => LoginEmailCurrent != LoginEmailOriginal;

        public string Password { get; set; }

        public DateTime? PasswordLastGenerated { get; set; }

        public DateTime? CredentialsEmailedTime { get; set; }

        [JsonIgnore]
        public bool CredentialsEmailSent => this.CredentialsEmailedTime.HasValue;
    }
}
