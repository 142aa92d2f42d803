namespace RALVIDOR.Contract
{
    /// <summary>
    /// Ping results of the field hardware, one flag per device (true = it answered).
    /// </summary>
    public class FieldHardwareStatus
    {
        public bool FieldPLC { get; set; }
        public bool FieldAP { get; set; }
        public bool SmartRouter { get; set; }
        public bool FieldRouter { get; set; }
        public bool FieldSwitch { get; set; }
        public bool RedStratix { get; set; }
        public bool BlueStratix { get; set; }
    }
}
