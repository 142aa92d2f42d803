/*
 * Declares lookups that return stored authorization records: a sync-service record by machine name
 * and an external API record by username.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IAuthenticateCentralRepository
    {
        SyncServiceAuth SyncServiceAuth(string machineNameParam);
        ExtApiAuth ExtApiAuth(string userNameParam);
    }
}
