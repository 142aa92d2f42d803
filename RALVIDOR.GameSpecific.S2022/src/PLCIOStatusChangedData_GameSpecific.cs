using RALVIDOR.GameSpecific.S2022.Enums;

namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// Hub I/O status from the PLC: IOStatusChanged marks the bits that changed, IOStatusValue
    /// holds the current state of every bit.
    /// </summary>
    public class PLCIOStatusChangedData_GameSpecific
    {
        public IOStatusChange IOStatusChanged { get; set; }
        public IOStatusChange IOStatusValue { get; set; }
    }
}
