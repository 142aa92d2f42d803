/*
 * Decodes a fixed 10-byte robot log payload into trip time, lost packets, battery voltage, robot
 * status, CPU, CAN, signal strength and bandwidth, then logs them at trace level. A payload under
 * 10 bytes makes the setter throw. The two 16-bit fields are reversed in place in the caller's
 * array.
 */
using RALVIDOR.Base.Enums;
using Microsoft.Extensions.Logging;
using System;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    class TCPTagLogData : TCPTagBase
    {
        public int TripTime { get; private set; } // TT – Average trip time
        public int LostPackets { get; private set; } //LP – Lost packets count
        public decimal Voltage { get; private set; } //V – Battery voltage
        public RobotLogStatusType RobotStatus { get; private set; } //RS – Robot status
        public int CPU { get; private set; } //CPU
        public int CAN { get; private set; } //CAN – CAN utilization
        public int SignalDb { get; private set; } //SDb – Signal Db
        public decimal Bandwidth { get; private set; } //BW

        public TCPTagLogData()
        { }

        public override byte[] SectionData
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                // Several fields arrive doubled and are halved with integer division, so 41 gives
                // 20. Lost packets is read as a signed byte, so 0xFF gives -1.
                TripTime = (byte)value[0] / 2;
                LostPackets = (sbyte)value[1];

                Array.Reverse(value, 2, 2);
                ushort vrs = BitConverter.ToUInt16(value, 2);
                // Voltage, and bandwidth below it, are 8.8 fixed point: 0x0C00 gives 12.00.
                Voltage = Math.Round(Convert.ToDecimal(vrs) / 256, 2);

                CPU = (byte)value[4] / 2;
                // The byte is bit-inverted before the cast, so each RobotLogStatusType bit is the
                // complement of the bit on the wire.
                RobotStatus = (RobotLogStatusType)(byte)~value[5];
                CAN = (byte)value[6] / 2;
                SignalDb = (byte)value[7] / 2;

                Array.Reverse(value, 8, 2);
                ushort bw = BitConverter.ToUInt16(value, 8);
                Bandwidth = Math.Round(Convert.ToDecimal(bw) / 256, 2);

                logger.LogTrace("LogData TT: {0} LP: {1} V: {2} RS: {3} CPU: {4} CAN: {5} SDb: {6} BW: {7}", TripTime, LostPackets, Voltage, RobotStatus, CPU, CAN, SignalDb, Bandwidth);
            }
        }
    }
}
