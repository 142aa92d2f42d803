using RALVIDOR.GameSpecific.S2021.Enums;

namespace RALVIDOR.GameSpecific.S2021
{
    /// <summary>
    /// The stored score of one alliance for one 2021 match. Nested objects exist from
    /// construction, so a new (empty) score can be read without null checks.
    /// </summary>
    public class AllianceScore
    {
        /// <summary>
        /// Entries of one robot: initiation line and endgame.
        /// </summary>
        public class RobotType
        {
            public RobotAutoLineType AutoLine { get; set; }
            public RobotEndGameType EndgameEntry { get; set; }
        }

        /// <summary>
        /// Power cells per power port goal.
        /// </summary>
        public class BallLevelType
        {
            public int Low { get; set; }
            public int Outer_Mid { get; set; }
            public int Inner_High { get; set; }
        }

        public RobotType Robot1 { get; set; } = new RobotType();
        public RobotType Robot2 { get; set; } = new RobotType();
        public RobotType Robot3 { get; set; } = new RobotType();

        public BallLevelType AutoBalls { get; set; } = new BallLevelType();
        public BallLevelType TeleopBalls { get; set; } = new BallLevelType();
        public BallLevelType BallsLevel1 { get; set; } = new BallLevelType();
        public BallLevelType BallsLevel2 { get; set; } = new BallLevelType();
        public BallLevelType BallsLevel3 { get; set; } = new BallLevelType();

        public bool ControlPanelStage1_Unlocked { get; set; }
        public bool ControlPanelStage2_Unlocked_Rotation { get; set; }
        public bool ControlPanelStage3_Unlocked_Color { get; set; }
        public ControlPanelColorType ControlPanelStage3_TargetColor { get; set; }

        public IsLevelType EndgameShieldBarLevel { get; set; }
        public IsLevelOverrideType EndgameShieldBarLevelHrOverride { get; set; }
        public IsLevelType EndgameShieldBarLevelEffective { get; set; }

        public bool ShieldOperationalRankingPointAchieved { get; set; }
        public bool ShieldEnergizedRankingPointAchieved { get; set; }
        public bool ControlPanelTouchRpViaViolation { get; set; }

        public int FoulCount { get; set; }
        public int TechFoulCount { get; set; }
        public int AdjustPoints { get; set; }
        public int FoulPoints { get; set; }
        public int TotalPoints { get; set; }
        public int AutoLinePoints { get; set; }
        public int AutoGoalPoints { get; set; }
        public int AutoPoints { get; set; }
        public int TeleopGoalPoints { get; set; }
        public int ControlPanelPoints { get; set; }
        public int EndgamePoints { get; set; }
        public int TeleopPoints { get; set; }
    }
}
