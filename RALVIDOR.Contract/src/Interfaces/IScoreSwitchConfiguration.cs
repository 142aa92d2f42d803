namespace RALVIDOR.Contract.Interfaces
{
    /// <summary>
    /// A single method with a bool switches the team ports either on or off.
    /// </summary>
    public interface ISCCSwitchConfiguration
    {
        void EnableDisableTeamNetworkPorts(bool enableParam);
    }

    /// <summary>
    /// Synchronous interface to the score switch; the service wraps it in async operations.
    /// </summary>
    public interface IScoreSwitchConfiguration
    {
        /// <summary>
        /// Does nothing if there is no response from the switch - 
        /// otherwise - returns a list of 48 ScoreSwitchStatus_Interface 
        /// objects containing all the "show" result data from each port
        /// on the switch.
        /// </summary>
        ScoreSwitchStatus GetStatusAllInterfaces();

        /// <summary>
        /// To be used if an internal error occurs that the switch
        /// doesn't know how to deal with.  Removes all QOS parameters
        /// on a single interface, then re-applies our settings.
        /// </summary>
        /// <param name="interfaceIdentifier"></param>
        /// <returns></returns>
        ScoreSwitchStatus ResetInterface(string interfaceIdentifier);
    }
}
