/*
 * Declares read-only season-year settings for web, sync and historical use, the list of
 * sync-enabled SyncServiceAuth records, and API token creation, email-sent marking and account
 * activation.
 */
using System;
using System.Collections.Generic;

using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface ISettingsCentralDataService
    {
        int CurrentSeasonYearWeb { get; }
        int CurrentSeasonYearSync { get; }
        int CurrentSeasonYearITDBSync { get; }
        int AltSeasonYearITDBSync { get; }
        int MaxSeasonYearWeb { get; }
        int HistoricalDbMaxSeasonYear { get; }
        List<SyncServiceAuth> SyncEnabledTrucks { get; }

        /// <summary>
        /// Returns the new token as a Guid, the same type that Api_MarkEmailSent takes as its
        /// argument.
        /// </summary>
        Guid Api_AddToken(string username, string org, string name, string email);
        void Api_MarkEmailSent(Guid token);
        ExtApiAuth Api_ActivateAccount(string username, string val_token);
    }
}
