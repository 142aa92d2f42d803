/*
 * Holds a signal strength byte and a 16-bit bandwidth value as a UDP tag, but both SectionData
 * accessors throw NotImplementedException, so reading TagData on it throws too.
 */
namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    internal class UDPTagBridgeWifiMetrics : UDPTagBase
    {
        public UDPTagBridgeWifiMetrics() { }

        public byte SignalStrength { get; set; }
        public ushort BandwidthUtilization { get; set; }

        public override byte[] SectionData
        {
            get => throw new System.NotImplementedException($"get {nameof(SectionData)} not implemented"); 
            set => throw new System.NotImplementedException($"set {nameof(SectionData)} not implemented");
        }
    }
}
