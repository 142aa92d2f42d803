/*
 * Synchronous router control, returning RouterStatus directly where the network service's matching
 * operations return Tasks.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IRouterConfiguration
    {
        /// <summary>
        /// Or - reset the router alone.
        /// </summary>
        /// <returns></returns>
        RouterStatus SetExternalAccessAsDHCP();

        RouterStatus SetExternalAccessNoDHCP(string ip, string submask, string firstNameServer, string secondNameServer, string gateway);

        RouterStatus GetRouterConfig();

        void ClearRouterConfigurations();

        /// <summary>
        /// Unlike the service operation of the same name, this one takes a VLAN number alongside
        /// the driver station config.
        /// </summary>
        void SetRouterConfiguration(IDriverStationConfig configParam, int vlanParam);
    }
}
