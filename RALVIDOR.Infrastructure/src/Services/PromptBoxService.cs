/*
 * Shows a modal secret-entry prompt for restricted configuration or event setup and returns the
 * prompt's boolean result. The first Prompt overload picks the prompt kind and reads the expected
 * secrets from the settings service. It then calls the second overload, which checks the kind and
 * hands off to DoPrompt. DoPrompt builds a PromptBox owned by the main window, applies that kind's
 * title, instructions and colours, and gives it the expected secret plus an optional alternate.
 * DoPrompt compares nothing itself; it only hands the secrets to PromptBox.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure.Views;
using System;
using System.Security;
using System.Windows;
using System.Windows.Threading;
using RALVIDOR.Infrastructure;
using RALVIDOR.Infrastructure.ViewModels;
using System.Linq;
using System.Windows.Media;

namespace RALVIDOR.Infrastructure.Services
{
    public class PromptBoxService : IPromptBoxService
    {
        /// <summary>
        /// The constructor takes an ISettingsWithNotifyDataService but stores it in this
        /// ISettingsDataService field, which compiles only because the former converts to the
        /// latter.
        /// </summary>
        private ISettingsDataService settingsService;
        private Microsoft.Extensions.Logging.ILogger logger;

        /// <summary>
        /// Title and instruction text for each prompt kind, chosen in DoPrompt.
        /// </summary>
        private static string TITLE_HQ = "Orbis Engineering Restricted";
        private static string TITLE_fta = "FTA Restricted";
        private static string TITLE_pin = "Event Setup PIN";

        private static string INSTR_HQ = "Configuration option can only be adjusted by Orbis Engineering. To make an adjustment, please contact your designated event support engineer.";
        private static string INSTR_fta = "Configuration option can only be adjusted by a certified Orbis Technical Advisor (FTA). Please enter the FTA access code to proceed.";
        private static string INSTR_pin = "Please enter the Event PIN to complete Event setup. Event PIN must be obtained from the FTA or from RALVIDOR Support. Use slack to get the PIN from RALVIDOR Support.";

        /// <summary>
        /// Initializes a new instance of the <see cref="PromptBoxService" /> class.
        /// </summary>
        /// <param name="settingsServiceParam">The settings service parameter.</param>
        public PromptBoxService(ISettingsWithNotifyDataService settingsServiceParam, Microsoft.Extensions.Logging.ILogger<PromptBoxService> loggerParam)
        {
            logger = loggerParam;
            settingsService = settingsServiceParam;
        }

        /// <summary>
        /// Prompts the box.
        /// </summary>
        /// <param name="promptType">Type of the prompt.</param>
        /// <returns></returns>
        /// <exception cref="System.Exception">Unknown Prompt Type</exception>
        public bool Prompt(PromptBoxTypes promptType, bool allowFtaIfOffSeason)
        {
            // The FTA prompt is used whenever FTARestricted is asked for. It is also used when
            // settings report the off-season and the caller allows it, even if HQRestricted was
            // requested. For example, HQRestricted with allowFtaIfOffSeason true during the
            // off-season shows the FTA prompt checked against FTAPassword. FTA prompts get no
            // alternate secret.
            if (promptType == PromptBoxTypes.FTARestricted || (settingsService.InOffSeasonTimeOfYear() && allowFtaIfOffSeason))
            {
                return Prompt(PromptBoxTypes.FTARestricted, settingsService.FTAPassword, null);
            }
            else if (promptType == PromptBoxTypes.HQRestricted)
            {
                // HQ prompts accept SettingsPassword, with whatever OverrideSettingsPassword(null)
                // returns passed as the alternate.
                return Prompt(PromptBoxTypes.HQRestricted, settingsService.SettingsPassword, settingsService.OverrideSettingsPassword(null));
            }
            else
            {
                // EventPIN reaches this throw unless the off-season rule applied. An Event PIN
                // prompt needs the three-argument overload, which takes the secrets directly.
                throw new System.Exception("Unknown Prompt Type");
            }
        }

        public bool Prompt(PromptBoxTypes promptType, SecureString correctAnswer, SecureString altCorrectAnswer)
        {
            // Each known kind is forwarded unchanged. The branches only reject undefined enum
            // values, which DoPrompt's default case would otherwise show with the HQ styling.
            if (promptType == PromptBoxTypes.FTARestricted)
            {
                return DoPrompt(promptType, correctAnswer, altCorrectAnswer);
            }
            else if(promptType == PromptBoxTypes.HQRestricted)
            {
                return DoPrompt(promptType, correctAnswer, altCorrectAnswer);
            }
            else if (promptType == PromptBoxTypes.EventPIN)
            {
                return DoPrompt(promptType, correctAnswer, altCorrectAnswer);
            }
            else
            {
                throw new System.Exception("Unknown Prompt Type");
            }
        }

        private bool DoPrompt(PromptBoxTypes promptType, SecureString correctPassword, SecureString alternateCorrectAnswer)
        {
            // Setting the owner keeps the prompt above the main window while it is open.
            PromptBox prompt = new PromptBox { Owner = Application.Current.MainWindow };

            switch (promptType)
            {
                case PromptBoxTypes.FTARestricted:
                    prompt.PromptTitle = TITLE_fta;
                    prompt.Instructions = INSTR_fta;
                    prompt.FillColor = System.Windows.Media.Brushes.LightSkyBlue;
                    prompt.BorderColor = System.Windows.Media.Brushes.CornflowerBlue;
                    prompt.CorrectPassword = correctPassword;
                    prompt.CorrectPasswordAlternate = alternateCorrectAnswer;
                    break;
                case PromptBoxTypes.EventPIN:
                    prompt.PromptTitle = TITLE_pin;
                    prompt.Instructions = INSTR_pin;
                    prompt.FillColor = System.Windows.Media.Brushes.LightGreen;
                    prompt.BorderColor = System.Windows.Media.Brushes.DarkGreen;
                    prompt.CorrectPassword = correctPassword;
                    prompt.CorrectPasswordAlternate = alternateCorrectAnswer;
                    break;
                case PromptBoxTypes.HQRestricted:
                // The default case shares the HQ styling, but the checks in Prompt mean only
                // HQRestricted arrives here.
                default:
                    prompt.PromptTitle = TITLE_HQ;
                    prompt.Instructions = INSTR_HQ;
                    prompt.FillColor = System.Windows.Media.Brushes.LightPink;
                    prompt.BorderColor = System.Windows.Media.Brushes.Red;
                    prompt.CorrectPassword = correctPassword;
                    prompt.CorrectPasswordAlternate = alternateCorrectAnswer;
                    break;
            }

            // PromptBox's ShowDialog returns a plain bool here, so the result passes straight back
            // through both Prompt overloads.
            return prompt.ShowDialog();
        }
    }
}
