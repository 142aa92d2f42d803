/*
 * Encodes field radio signal strength and bandwidth utilization into a three-byte UDP payload for
 * sending; setting SectionData throws, so it never decodes.
 */
using System;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    internal class UDPTagFieldRadioMetrics : UDPTagBase
    {
        private static readonly int DATA_SIZE = 3;
        public UDPTagFieldRadioMetrics() { }

        public byte SignalStrength { get; set; }
        public ushort BandwidthUtilization { get; set; }

        public override byte[] SectionData
        {
            get
            {
                // The layout is strength, then bandwidth high byte then low byte: bandwidth 300
                // (0x012C) gives {strength, 0x01, 0x2C} on a little-endian host.
                byte[] data = new byte[DATA_SIZE];
                data[0] = SignalStrength;
                byte[] bandwidth = BitConverter.GetBytes(BandwidthUtilization);
                Array.Reverse(bandwidth);
                bandwidth.CopyTo(data, 1);
                return data;
            }
            set => throw new System.NotImplementedException($"set {nameof(SectionData)} not implemented"); 
        }
    }
}
