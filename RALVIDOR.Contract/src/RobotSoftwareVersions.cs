/*
 * Groups version text by component, one string each, with no parsing or checking of the values.
 */
namespace RALVIDOR.Contract
{
    public class RobotSoftwareVersions
    {
        public string RIOVersions { get; set; }
        public string WPILibVersions { get; set; }
        public string DSVersions { get; set; }
        public string PDPVersions { get; set; }
        public string PCMVersions { get; set; }
        public string CANJagVersions { get; set; }
        public string CANTalonVersions { get; set; }
        public string ThirdPartyVersions { get; set; }
    }
}
