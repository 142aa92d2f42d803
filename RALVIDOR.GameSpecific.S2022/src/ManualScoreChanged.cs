using RALVIDOR.GameSpecific.S2022.Enums;

namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// One cargo ball counted by hand on the manual scoring page: the hub exit it left by and the
    /// colour of the ball.
    /// </summary>
    public class ManualScoreChanged
    {
        public HubExitType ExitType { get; set; }
        public ColorSensorColorType ColorType { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1}", ColorType, ExitType);
        }
    }
}
