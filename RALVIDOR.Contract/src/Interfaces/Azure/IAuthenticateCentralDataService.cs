/*
 * Declares two authorization lookups: sync-service authorization by machine name, and an API
 * caller's authorization type from the request headers, request URI, username and a Guid key.
 */
using System;

using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IAuthenticateCentralDataService
    {
        SyncServiceAuth SyncServiceAuth(string machineNameParam);
        ApiAuthorizationType GetUserAndStatus(String headers, String requestUri, String username, Guid authorizationKey);
    }
}
