using RALVIDOR.GameSpecific.S2022.Enums;

namespace RALVIDOR.GameSpecific.S2022
{
    /// <summary>
    /// Carries scoring element changes of one alliance; ScoringElementChanged marks the members
    /// that carry a new value (each flag is named after its member), the others are left as they
    /// were.
    /// </summary>
    public class ScoringElementChangedData
    {
        public ScoringElementChangeType ScoringElementChanged { get; set; }

        public bool State_MotorHighOn { get; set; }
        public bool State_MotorLowOn { get; set; }

        public bool Auto_Cargo_Achieved { get; set; }
        public bool Cargo_Bonus_Achieved { get; set; }

        public RobotAutoLineType AutoLine_Robot1 { get; set; }
        public RobotAutoLineType AutoLine_Robot2 { get; set; }
        public RobotAutoLineType AutoLine_Robot3 { get; set; }

        public RobotEndGameType Endgame_Robot1 { get; set; }
        public RobotEndGameType Endgame_Robot2 { get; set; }
        public RobotEndGameType Endgame_Robot3 { get; set; }

        /// <summary>
        /// Cargo counted by hand on the audience display (manual scoring).
        /// </summary>
        public int Auto_Balls_High { get; set; }
        public int Auto_Balls_Low { get; set; }
        public int Teleop_Balls_High { get; set; }
        public int Teleop_Balls_Low { get; set; }

        /// <summary>
        /// Cargo the hub sensors counted per period and level, in all.
        /// </summary>
        public int Auto_Balls_Total_High { get; set; }
        public int Auto_Balls_Total_Low { get; set; }
        public int Teleop_Balls_Total_High { get; set; }
        public int Teleop_Balls_Total_Low { get; set; }

        /// <summary>
        /// Cargo the hub sensors counted per period, level and exit.
        /// </summary>
        public int Auto_Balls_High_Near { get; set; }
        public int Auto_Balls_High_Far { get; set; }
        public int Auto_Balls_High_Blue { get; set; }
        public int Auto_Balls_High_Red { get; set; }
        public int Auto_Balls_Low_Near { get; set; }
        public int Auto_Balls_Low_Far { get; set; }
        public int Auto_Balls_Low_Blue { get; set; }
        public int Auto_Balls_Low_Red { get; set; }
        public int Teleop_Balls_High_Near { get; set; }
        public int Teleop_Balls_High_Far { get; set; }
        public int Teleop_Balls_High_Blue { get; set; }
        public int Teleop_Balls_High_Red { get; set; }
        public int Teleop_Balls_Low_Near { get; set; }
        public int Teleop_Balls_Low_Far { get; set; }
        public int Teleop_Balls_Low_Blue { get; set; }
        public int Teleop_Balls_Low_Red { get; set; }
    }
}
