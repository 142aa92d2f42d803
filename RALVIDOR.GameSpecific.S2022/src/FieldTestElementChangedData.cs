using RALVIDOR.GameSpecific.S2022.Enums;

namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// Hub motor states and colour sensor readings during field test; FieldTestElementChanged marks
    /// the members that carry a new value.
    /// </summary>
    public class FieldTestElementChangedData
    {
        public FieldTestElementChangeType FieldTestElementChanged { get; set; }

        public bool MotorLower { get; set; }
        public bool MotorUpper { get; set; }

        public ColorSensorColorType ColorSensor_High_Near { get; set; }
        public ColorSensorColorType ColorSensor_High_Far { get; set; }
        public ColorSensorColorType ColorSensor_High_Blue { get; set; }
        public ColorSensorColorType ColorSensor_High_Red { get; set; }
        public ColorSensorColorType ColorSensor_Low_Near { get; set; }
        public ColorSensorColorType ColorSensor_Low_Far { get; set; }
        public ColorSensorColorType ColorSensor_Low_Blue { get; set; }
        public ColorSensorColorType ColorSensor_Low_Red { get; set; }
    }
}
