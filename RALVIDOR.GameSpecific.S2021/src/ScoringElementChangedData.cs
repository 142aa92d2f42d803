/*
 * Carries a snapshot of the scoring state sent when a scoring element changes: control panel
 * colour and rotation, motors, shield level, auto-line and endgame status per robot, and ball
 * counts by period and by level. Each member is serialized under a short DataMember name, P1 to
 * P9, then PA to PZ, then QA. The property names can therefore change freely, but changing a Name
 * breaks any reader that expects the old key.
 */
using RALVIDOR.GameSpecific.S2021.Enums;
using System.Runtime.Serialization;

namespace RALVIDOR.GameSpecific.S2021
{
    [DataContract]
    public class ScoringElementChangedData
    {
        #region Properties and Fields

        /// <summary>
        /// Names which element changed; the other members hold state values alongside it.
        /// </summary>
        [DataMember(Name = "P1")]
        public ScoringElementChangeType ScoringElementChanged { get; set; }

        [DataMember(Name = "P2")]
        public bool ChangeSourceIsPLC { get; set; }

        [DataMember(Name = "P3")]
        public bool State_RpViaViolation_ControlPanelTouch { get; set; }

        [DataMember(Name = "P4")]
        public ControlPanelColorType State_ControlPanel_CurrentColorSensor { get; set; }

        [DataMember(Name = "P5")]
        public ControlPanelColorType State_ControlPanel_CurrentColorEffective { get; set; }

        [DataMember(Name = "P6")]
        public ControlPanelColorType State_TargetColorLock3 { get; set; }

        [DataMember(Name = "P7")]
        public bool State_MotorLowOn { get; set; }

        [DataMember(Name = "P8")]
        public bool State_MotorHighOn { get; set; }

        [DataMember(Name = "P9")]
        public IsLevelType State_IsShieldBarLevel { get; set; }

        /// <summary>
        /// One value per robot slot, 1 to 3; the endgame members further down follow the same
        /// three-slot pattern.
        /// </summary>
        [DataMember(Name = "PA")]
        public RobotAutoLineType AutoLine_Robot1 { get; set; }

        [DataMember(Name = "PB")]
        public RobotAutoLineType AutoLine_Robot2 { get; set; }

        [DataMember(Name = "PC")]
        public RobotAutoLineType AutoLine_Robot3 { get; set; }

        [DataMember(Name = "PD")]
        public int Auto_BallsLow { get; set; }

        [DataMember(Name = "PE")]
        public int Auto_BallsOuter_Mid { get; set; }

        [DataMember(Name = "PF")]
        public int Auto_BallsInner_High { get; set; }

        [DataMember(Name = "PG")]
        public int Teleop_BallsLow { get; set; }

        [DataMember(Name = "PH")]
        public int Teleop_BallsOuter_Mid { get; set; }

        [DataMember(Name = "PI")]
        public int Teleop_BallsInner_High { get; set; }

        [DataMember(Name = "PJ")]
        public bool ControlPanel_Level1_Unlocked { get; set; }

        [DataMember(Name = "PK")]
        public bool ControlPanel_Level2_Unlocked_Rotation { get; set; }

        [DataMember(Name = "PL")]
        public bool ControlPanel_Level3_Unlocked_Color { get; set; }

        [DataMember(Name = "PM")]
        public RobotEndGameType Endgame_Robot1 { get; set; }

        [DataMember(Name = "PN")]
        public RobotEndGameType Endgame_Robot2 { get; set; }

        [DataMember(Name = "PO")]
        public RobotEndGameType Endgame_Robot3 { get; set; }

        /// <summary>
        /// The override and the level are sent as separate members, so a reader receives both and
        /// must decide how to combine them.
        /// </summary>
        [DataMember(Name = "PP")]
        public IsLevelOverrideType Endgame_IsShieldLevel_HrOverride { get; set; }

        [DataMember(Name = "PQ")]
        public IsLevelType Endgame_IsShieldLevel { get; set; }

        /// <summary>
        /// Ball counts are kept per control-panel level, separately from the auto and teleop period
        /// totals above.
        /// </summary>
        [DataMember(Name = "PR")]
        public int Balls_Level1_Low { get; set; }

        [DataMember(Name = "PS")]
        public int Balls_Level1_Outer_Mid { get; set; }

        [DataMember(Name = "PT")]
        public int Balls_Level1_Inner_High { get; set; }

        [DataMember(Name = "PU")]
        public int Balls_Level2_Low { get; set; }

        [DataMember(Name = "PV")]
        public int Balls_Level2_Outer_Mid { get; set; }

        [DataMember(Name = "PW")]
        public int Balls_Level2_Inner_High { get; set; }

        [DataMember(Name = "PX")]
        public int Balls_Level3_Low { get; set; }

        [DataMember(Name = "PY")]
        public int Balls_Level3_Outer_Mid { get; set; }

        [DataMember(Name = "PZ")]
        public int Balls_Level3_Inner_High { get; set; }

        /// <summary>
        /// This is the only floating-point member; its key follows PZ as QA.
        /// </summary>
        [DataMember(Name = "QA")]
        public double State_ControlPanel_CurrentRotationsStage2 { get; set; }

        #endregion
    }
}
