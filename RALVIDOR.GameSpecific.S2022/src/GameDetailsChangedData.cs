using RALVIDOR.GameSpecific.S2022.Enums;

namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// Raw hub counts and miscounts for the game details tab; GameDetailsChanged marks the members
    /// that carry a new value.
    /// </summary>
    public class GameDetailsChangedData
    {
        public GameDetailsChangeType GameDetailsChanged { get; set; }

        /// <summary>
        /// Raw sensor counts per period, level and exit.
        /// </summary>
        public int Auto_Balls_Raw_High_Near { get; set; }
        public int Auto_Balls_Raw_High_Far { get; set; }
        public int Auto_Balls_Raw_High_Blue { get; set; }
        public int Auto_Balls_Raw_High_Red { get; set; }
        public int Auto_Balls_Raw_Low_Near { get; set; }
        public int Auto_Balls_Raw_Low_Far { get; set; }
        public int Auto_Balls_Raw_Low_Blue { get; set; }
        public int Auto_Balls_Raw_Low_Red { get; set; }
        public int Teleop_Balls_Raw_High_Near { get; set; }
        public int Teleop_Balls_Raw_High_Far { get; set; }
        public int Teleop_Balls_Raw_High_Blue { get; set; }
        public int Teleop_Balls_Raw_High_Red { get; set; }
        public int Teleop_Balls_Raw_Low_Near { get; set; }
        public int Teleop_Balls_Raw_Low_Far { get; set; }
        public int Teleop_Balls_Raw_Low_Blue { get; set; }
        public int Teleop_Balls_Raw_Low_Red { get; set; }

        /// <summary>
        /// Miscounts per level and exit, announced by the field.
        /// </summary>
        public int Miscount_High_Near { get; set; }
        public int Miscount_High_Far { get; set; }
        public int Miscount_High_Blue { get; set; }
        public int Miscount_High_Red { get; set; }
        public int Miscount_Low_Near { get; set; }
        public int Miscount_Low_Far { get; set; }
        public int Miscount_Low_Blue { get; set; }
        public int Miscount_Low_Red { get; set; }
    }
}
