/*
 * Decodes a five-byte UDP communications-metrics payload into lost and sent packet counts and an
 * average trip time; getting SectionData throws, so it only reads.
 */
using System;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    internal class UDPTagCommsMetrics : UDPTagBase
    {
        private static readonly int DATA_SIZE = 5;
        public UDPTagCommsMetrics() { }

        public ushort LostPackets { get; set; }
        public ushort SentPackets { get; set; }
        public byte AverageTripTime { get; set; }

        public override byte[] SectionData
        {
            get => throw new System.NotImplementedException($"get {nameof(SectionData)} not implemented");
            set
            {
                // Any other length throws DriverStationServiceException and leaves the properties
                // unchanged.
                if (value.Length == DATA_SIZE)
                {
                    // Counts arrive big-endian and are reversed in place, so the caller's array is
                    // reordered. On a little-endian host, {0x00,0x03,0x01,0x00,0x14} gives 3 lost,
                    // 256 sent and trip time 20.
                    Array.Reverse(value, 0, 2);
                    LostPackets = BitConverter.ToUInt16(value, 0);
                    Array.Reverse(value, 2, 2);
                    SentPackets = BitConverter.ToUInt16(value, 2);
                    AverageTripTime = value[4];
                }
                else
                {
                    throw new DriverStationServiceException($"{nameof(SectionData)} length not valid");
                }
            }
        }
    }
}
