using System.Collections.Generic;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// Answer of the WPA kiosk download: the keys of the active event, or why there are none.
    /// </summary>
    public class WPAKioskResult
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public string EventName { get; set; }
        public List<WPAKeyExport> TeamKeys { get; set; }
    }
}
