/*
 * WCF service contract over the 2019 PLC, extending IGameSpecificGenericPLCService. The readers
 * take an AllianceType and each return one value: phase completion, field controls, violation
 * flags, per-robot states, rocket bays or cargo ship bays, using the same enums as the PLC-side
 * interfaces. Other operations ask the PLC to resend a snapshot, or write and read the field test
 * outputs and pre-match settings. Every member here marks its method or accessor with
 * OperationContract; under WCF a member without it is not exposed to clients.
 */
using System;
using System.ServiceModel;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2019.Enums;

namespace RALVIDOR.GameSpecific.S2019.Interfaces
{
    [ServiceContract]
    public interface IGameSpecificPLCService : IGameSpecificGenericPLCService
    {
        /// <summary>
        /// Get-only and taking no alliance, unlike the readers below.
        /// </summary>
        bool IoCargoShip { [OperationContract]get; }

        //Scoring

        [OperationContract]
        Boolean GetScoringPreMatchComplete(AllianceType typeParam);
        [OperationContract]
        Boolean GetScoringSandstormComplete(AllianceType typeParam);
        [OperationContract]
        Boolean GetScoringTeleopComplete(AllianceType typeParam);

        /// <summary>
        /// Per alliance; these match the Scoring_SandstormMotorOn and Scoring_MagnetsOn flags in
        /// ScoringElementChangeType.
        /// </summary>
        [OperationContract]
        Boolean GetSandstormMotorOn(AllianceType typeParam);
        [OperationContract]
        Boolean GetMagnetsOn(AllianceType typeParam);

        /// <summary>
        /// These correspond to the Scoring_RpViaViolation flags, bits 42 and 43.
        /// </summary>
        [OperationContract]
        Boolean GetRpViaViolation_RocketTouch(AllianceType typeParam);
        [OperationContract]
        Boolean GetRpViaViolation_RemovePieces(AllianceType typeParam);

        /// <summary>
        /// Robots are addressed by a separate method for each number, 1–3, rather than by an index,
        /// mirroring IAlliancePLC.
        /// </summary>
        [OperationContract]
        RobotPreMatchLevelType GetPreMatchLevelRobot1(AllianceType typeParam);
        [OperationContract]
        RobotPreMatchLevelType GetPreMatchLevelRobot2(AllianceType typeParam);
        [OperationContract]
        RobotPreMatchLevelType GetPreMatchLevelRobot3(AllianceType typeParam);

        [OperationContract]
        RobotHabLineType GetHabLineRobot1(AllianceType typeParam);
        [OperationContract]
        RobotHabLineType GetHabLineRobot2(AllianceType typeParam);
        [OperationContract]
        RobotHabLineType GetHabLineRobot3(AllianceType typeParam);

        [OperationContract]
        EndGameType GetEndgameRobot1(AllianceType typeParam);
        [OperationContract]
        EndGameType GetEndgameRobot2(AllianceType typeParam);
        [OperationContract]
        EndGameType GetEndgameRobot3(AllianceType typeParam);

        /// <summary>
        /// The rocket is chosen by two independent booleans, not by RocketType, so a caller can
        /// pass both true or both false; the contract does not forbid those combinations.
        /// </summary>
        [OperationContract]
        BayScoringType GetRocketTopLeft(AllianceType typeParam, bool scoreSide, bool farSide);
        [OperationContract]
        BayScoringType GetRocketTopRight(AllianceType typeParam, bool scoreSide, bool farSide);
        [OperationContract]
        BayScoringType GetRocketMidLeft(AllianceType typeParam, bool scoreSide, bool farSide);
        [OperationContract]
        BayScoringType GetRocketMidRight(AllianceType typeParam, bool scoreSide, bool farSide);
        [OperationContract]
        BayScoringType GetRocketLowLeft(AllianceType typeParam, bool scoreSide, bool farSide);
        [OperationContract]
        BayScoringType GetRocketLowRight(AllianceType typeParam, bool scoreSide, bool farSide);
        /// <summary>
        /// Uses the same alliance and side parameters as the six bay readers and returns a boolean,
        /// like IRocketPLC.Complete.
        /// </summary>
        [OperationContract]
        Boolean GetRocketComplete(AllianceType typeParam, bool scoreSide, bool farSide);


        /// <summary>
        /// All eight bays have a reader, each returning BayScoringType.
        /// </summary>
        [OperationContract]
        BayScoringType GetCargoShipBay1(AllianceType typeParam);
        [OperationContract]
        BayScoringType GetCargoShipBay2(AllianceType typeParam);
        [OperationContract]
        BayScoringType GetCargoShipBay3(AllianceType typeParam);
        [OperationContract]
        BayScoringType GetCargoShipBay4(AllianceType typeParam);
        [OperationContract]
        BayScoringType GetCargoShipBay5(AllianceType typeParam);
        [OperationContract]
        BayScoringType GetCargoShipBay6(AllianceType typeParam);
        [OperationContract]
        BayScoringType GetCargoShipBay7(AllianceType typeParam);
        [OperationContract]
        BayScoringType GetCargoShipBay8(AllianceType typeParam);

        /// <summary>
        /// Pre-match readers exist only for bays 1, 2, 3, 6, 7 and 8.
        /// </summary>
        [OperationContract]
        BayPreMatchType GetCargoShipPreMatchBay1(AllianceType typeParam);
        [OperationContract]
        BayPreMatchType GetCargoShipPreMatchBay2(AllianceType typeParam);
        [OperationContract]
        BayPreMatchType GetCargoShipPreMatchBay3(AllianceType typeParam);
        [OperationContract]
        BayPreMatchType GetCargoShipPreMatchBay6(AllianceType typeParam);
        [OperationContract]
        BayPreMatchType GetCargoShipPreMatchBay7(AllianceType typeParam);
        [OperationContract]
        BayPreMatchType GetCargoShipPreMatchBay8(AllianceType typeParam);

        /// <summary>
        /// Request a new snapshot of BlueScoringElements to be sent by the PLC to the RALVIDOR
        /// </summary>
        [OperationContract]
        void BlueScoringElementsRequestUpdate();

        /// <summary>
        /// Request a new snapshot of RedScoringElements to be sent by the PLC to the RALVIDOR
        /// </summary>
        [OperationContract]
        void RedScoringElementsRequestUpdate();

        /// <summary>
        /// Request a new snapshot of FieldTestElements to be sent by the PLC to the RALVIDOR
        /// </summary>
        [OperationContract]
        void FieldTestElementsRequestUpdate();

        /// <summary>
        /// Set the magnets on Blue Alliance Station
        /// TRUE = On
        /// </summary>
        bool SetFieldTest_MagnetsBlue { [OperationContract]set; }

        /// <summary>
        /// Set the magnets on Red Alliance Station
        /// TRUE = On
        /// </summary>
        bool SetFieldTest_MagnetsRed { [OperationContract]set; }

        /// <summary>
        /// True switches that station's sandstorm section on, as IFieldTestPLC describes for the
        /// same output.
        /// </summary>
        bool SetFieldTest_SandstormBlue { [OperationContract]set; }

        bool SetFieldTest_SandstormRed { [OperationContract]set; }

        /// <summary>
        /// A whole command value, not a bitflag; per IFieldTestPLC, 0 returns the cargo ship lights
        /// to automatic control.
        /// </summary>
        int SetFieldTest_CargoShipLights { [OperationContract]set; }

        /// <summary>
        /// Write-only, with no matching getter.
        /// </summary>
        bool SetDefaultPreMatchValues { [OperationContract]set; }

        /// <summary>
        /// Write-only integer, with no matching getter.
        /// </summary>
        int SetSandstormRuntime { [OperationContract]set; }


        /// <summary>
        /// Get the magnets on Blue Alliance Station
        /// TRUE = On
        /// </summary>

        bool GetFieldTest_MagnetsBlue { [OperationContract]get; }

        /// <summary>
        /// Get the magnets on Red Alliance Station
        /// TRUE = On
        /// </summary>
        bool GetFieldTest_MagnetsRed { [OperationContract]get; }

        /// <summary>
        /// Reading uses separately named get-only properties, since each property here declares
        /// only one accessor.
        /// </summary>
        bool GetFieldTest_SandstormBlue { [OperationContract]get; }

        bool GetFieldTest_SandstormRed { [OperationContract]get; }

        /// <summary>
        /// Returns the cargo ship light value as an int, the same type that
        /// SetFieldTest_CargoShipLights takes.
        /// </summary>
        int GetFieldTest_CargoShipLights { [OperationContract]get; }

    }
}
