/*
 * Decodes a two-byte UDP payload into battery and CPU percentages; getting SectionData throws.
 */
namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    internal class UDPTagLaptopInfo : UDPTagBase
    {
        private static readonly int DATA_SIZE = 2;
        public UDPTagLaptopInfo() { }

        public byte BatteryPercent { get; set; }
        public byte CPUPercent { get; set; }

        public override byte[] SectionData
        {
            get => throw new System.NotImplementedException($"get {nameof(SectionData)} not implemented");
            set
            {
                // Byte 0 is battery and byte 1 is CPU, both taken as-is; any other length throws
                // DriverStationServiceException and leaves both properties as they were.
                if (value.Length == DATA_SIZE)
                {
                    BatteryPercent = value[0];
                    CPUPercent = value[1];

                }
                else
                {
                    throw new DriverStationServiceException($"{nameof(SectionData)} length not valid");
                }
            }

        }
    }
}
