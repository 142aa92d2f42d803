/*
 * Byte-sized tags from 0x00 to 0x04 that name the metric and info blocks. FieldRadioMetrics is 0.
 */
namespace RALVIDOR.Base.Enums
{
    public enum UDPDSTags : byte
    {
        FieldRadioMetrics = 0x00,
        CommsMetrics = 0x01,
        LaptopInfo = 0x02,
        RobotRadioMetrics = 0x03,
        PDInfo = 0x04
    }
}
