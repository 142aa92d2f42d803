using RALVIDOR.GameSpecific.S2022.Enums;

namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// Hub exit sensor faults per level and exit; HardwareErrorsChanged marks the members that
    /// carry a new value.
    /// </summary>
    public class HardwareErrorsChangedData
    {
        public SensorHardwareErrors HardwareErrorsChanged { get; set; }

        public bool Error_SensorA_High_Near { get; set; }
        public bool Error_SensorA_High_Far { get; set; }
        public bool Error_SensorA_High_Blue { get; set; }
        public bool Error_SensorA_High_Red { get; set; }
        public bool Error_SensorA_Low_Near { get; set; }
        public bool Error_SensorA_Low_Far { get; set; }
        public bool Error_SensorA_Low_Blue { get; set; }
        public bool Error_SensorA_Low_Red { get; set; }

        public bool Error_SensorB_High_Near { get; set; }
        public bool Error_SensorB_High_Far { get; set; }
        public bool Error_SensorB_High_Blue { get; set; }
        public bool Error_SensorB_High_Red { get; set; }
        public bool Error_SensorB_Low_Near { get; set; }
        public bool Error_SensorB_Low_Far { get; set; }
        public bool Error_SensorB_Low_Blue { get; set; }
        public bool Error_SensorB_Low_Red { get; set; }

        public bool Error_ColorSensor_High_Near { get; set; }
        public bool Error_ColorSensor_High_Far { get; set; }
        public bool Error_ColorSensor_High_Blue { get; set; }
        public bool Error_ColorSensor_High_Red { get; set; }
        public bool Error_ColorSensor_Low_Near { get; set; }
        public bool Error_ColorSensor_Low_Far { get; set; }
        public bool Error_ColorSensor_Low_Blue { get; set; }
        public bool Error_ColorSensor_Low_Red { get; set; }

        public bool Error_CsFault_High_Near { get; set; }
        public bool Error_CsFault_High_Far { get; set; }
        public bool Error_CsFault_High_Blue { get; set; }
        public bool Error_CsFault_High_Red { get; set; }
        public bool Error_CsFault_Low_Near { get; set; }
        public bool Error_CsFault_Low_Far { get; set; }
        public bool Error_CsFault_Low_Blue { get; set; }
        public bool Error_CsFault_Low_Red { get; set; }

        /// <summary>
        /// Number of miscounts the exit's sensors reported (0 = none).
        /// </summary>
        public int Error_Miscount_High_Near { get; set; }
        public int Error_Miscount_High_Far { get; set; }
        public int Error_Miscount_High_Blue { get; set; }
        public int Error_Miscount_High_Red { get; set; }
        public int Error_Miscount_Low_Near { get; set; }
        public int Error_Miscount_Low_Far { get; set; }
        public int Error_Miscount_Low_Blue { get; set; }
        public int Error_Miscount_Low_Red { get; set; }
    }
}
