/*
 * Groups version strings for a robot's controller, library, driver station and other components,
 * one string per group, with no parsing or validation.
 */
namespace RALVIDOR.Common.Contract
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
