/*
 * Shows a prompt of the given type and returns a bool; one overload checks against supplied secure
 * passwords.
 */
using RALVIDOR.Base.Enums;
using System.Security;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IPromptBoxService
    {
        bool Prompt(PromptBoxTypes promptType, bool allowFtaIfOffSeason);

        bool Prompt(PromptBoxTypes promptType, SecureString correctPassword, SecureString alternateCorrectAnswer);
    }
}
