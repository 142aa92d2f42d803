/*
 * Wraps usage data as a raw byte array with no interpretation.
 */
namespace RALVIDOR.Contract
{
    public class RobotUsage
    {
        public byte[] UsageData { get; set; }
    }
}
