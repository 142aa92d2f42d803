/*
 * Plain data holder for one set of driver station link and robot readings. Counters are integers,
 * voltage and bandwidth are decimals, and nothing is validated.
 */
using RALVIDOR.Base.Enums;

namespace RALVIDOR.Contract
{
    public class DSLog
    {
        public int TripTime { get; set; }
        public int LostPackets { get; set; }
        public decimal Voltage { get; set; }
        public RobotLogStatusType RobotStatus { get; set; }
        public int CPU { get; set; }
        public int CAN { get; set; }
        public int SignalDb { get; set; }
        public decimal Bandwidth { get; set; }
    }
}
