/*
 * Declares a WCF service contract, extending IGameSpecificGenericPLCService, that exposes game
 * field state as remote operations. It groups the operations into mode and auxiliary I/O
 * properties, autonomous, teleop and vault getters keyed by AllianceType, switch and scale getters
 * keyed by SwitchScaleReferenceType, and parameterless field-test properties that carry the
 * alliance in their names. The four RequestUpdate operations are separate calls from the getters.
 * Nothing in the contract orders a request before a read or ties one to the other.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2018.Enums;
using System.ServiceModel;

namespace RALVIDOR.GameSpecific.S2018.Interfaces {
    /// <summary>
    /// WCF exposes only members marked OperationContract, which is why every accessor here carries
    /// the attribute. A property accessor added without it would compile but could not be called by
    /// clients.
    /// </summary>
    [ServiceContract]
    public interface IGameSpecificPLCService : IGameSpecificGenericPLCService {
        #region Emergency Panel

        /// <summary>
        /// Enables emergency panel behavior.
        /// </summary>
        bool EmergencyPanelMode { [OperationContract] get; [OperationContract] set; }

        #endregion

        #region Aux Control

        /// <summary>
        /// Vault Lights
        /// </summary>
        AuxIOConfigType AuxVaultConfig { [OperationContract] set; }
        /// <summary>
        /// These are read-only to clients, while the vault light configuration above is write-only,
        /// so a client cannot read back the AuxIOConfigType it sent.
        /// </summary>
        bool IoVaultBlue { [OperationContract] get; }
        bool IoVaultRed  { [OperationContract] get; }

        bool IoScaleSwitch { [OperationContract] get; }

        #endregion

        #region Autonomous

        /// <summary>
        /// Each autonomous and teleop getter returns the value for the alliance passed in, so a
        /// client needing both alliances makes two calls per value.
        /// </summary>
        [OperationContract]
        RobotAutoType GetAutoRunRobot1(AllianceType typeParam);

        [OperationContract]
        RobotAutoType GetAutoRunRobot2(AllianceType typeParam);

        [OperationContract]
        RobotAutoType GetAutoRunRobot3(AllianceType typeParam);

        /// <summary>
        /// Seconds and milliseconds are separate operations, so one duration takes two remote
        /// calls, and nothing in the contract makes the pair atomic.
        /// </summary>
        [OperationContract]
        int GetAutoSwitchOwnershipSeconds(AllianceType typeParam);

        [OperationContract]
        int GetAutoSwitchOwnershipMilliseconds(AllianceType typeParam);

        [OperationContract]
        int GetAutoScaleOwnershipSeconds(AllianceType typeParam);

        [OperationContract]
        int GetAutoScaleOwnershipMilliseconds(AllianceType typeParam);

        /// <summary>
        /// This returns a SwitchAutoType rather than a time, unlike the other scale getters in this
        /// region.
        /// </summary>
        [OperationContract]
        SwitchAutoType GetAutoScaleOwnershipAtZero(AllianceType typeParam);
        #endregion

        #region Teleop

        /// <summary>
        /// The teleop getters match the ITeleopPLC properties one for one by name.
        /// </summary>
        [OperationContract]
        int GetTeleopSwitchOwnershipSeconds(AllianceType typeParam);

        [OperationContract]
        int GetTeleopSwitchOwnershipMilliseconds(AllianceType typeParam);

        [OperationContract]
        int GetTeleopScaleOwnershipSeconds(AllianceType typeParam);

        [OperationContract]
        int GetTeleopScaleOwnershipMilliseconds(AllianceType typeParam);

        /// <summary>
        /// The boost durations have only a seconds getter, with no milliseconds counterpart.
        /// </summary>
        [OperationContract]
        int GetTeleopSwitchOwnershipBoostSeconds(AllianceType typeParam);

        [OperationContract]
        int GetTeleopScaleOwnershipBoostSeconds(AllianceType typeParam);

        /// <summary>
        /// Each of the three robots has both an Effective and an Entry endgame getter, six
        /// operations in all.
        /// </summary>
        [OperationContract]
        EndGameType GetEndgameRobot1Effective(AllianceType typeParam);

        [OperationContract]
        EndGameType GetEndgameRobot2Effective(AllianceType typeParam);

        [OperationContract]
        EndGameType GetEndgameRobot3Effective(AllianceType typeParam);

        [OperationContract]
        EndGameType GetEndgameRobot1Entry(AllianceType typeParam);

        [OperationContract]
        EndGameType GetEndgameRobot2Entry(AllianceType typeParam);

        [OperationContract]
        EndGameType GetEndgameRobot3Entry(AllianceType typeParam);
        #endregion

        #region Vault

        /// <summary>
        /// Boost and Force each expose total cubes, played, played cubes, fault and queue. Levitate
        /// exposes only total cubes, played and fault. Queue has no matching member in IVaultPLC.
        /// </summary>
        [OperationContract]
        int GetVault_Boost_TotalCubes(AllianceType typeParam);
        [OperationContract]
        bool GetVault_Boost_Played(AllianceType typeParam);
        [OperationContract]
        int GetVault_Boost_PlayedCubes(AllianceType typeParam);
        [OperationContract]
        bool GetVault_Boost_Fault(AllianceType typeParam);
        [OperationContract]
        bool GetVault_Boost_Queue(AllianceType typeParam);

        [OperationContract]
        int GetVault_Force_TotalCubes(AllianceType typeParam);
        [OperationContract]
        bool GetVault_Force_Played(AllianceType typeParam);
        [OperationContract]
        int GetVault_Force_PlayedCubes(AllianceType typeParam);
        [OperationContract]
        bool GetVault_Force_Fault(AllianceType typeParam);
        [OperationContract]
        bool GetVault_Force_Queue(AllianceType typeParam);

        [OperationContract]
        int GetVault_Levitate_TotalCubes(AllianceType typeParam);
        [OperationContract]
        bool GetVault_Levitate_Played(AllianceType typeParam);
        [OperationContract]
        bool GetVault_Levitate_Fault(AllianceType typeParam);
        #endregion

        #region Switch/Scale

        /// <summary>
        /// These are keyed by SwitchScaleReferenceType rather than alliance and match the
        /// IScaleSwitchPLC members by name.
        /// </summary>
        [OperationContract]
        PlateColorType GetSwitchScale_NearColor(SwitchScaleReferenceType typeParam);

        [OperationContract]
        PlateColorType GetSwitchScale_FarColor(SwitchScaleReferenceType typeParam);

        [OperationContract]
        PlateReferenceType GetSwitchScale_Ownership(SwitchScaleReferenceType typeParam);

        [OperationContract]
        PlateReferenceType GetSwitchScale_Force(SwitchScaleReferenceType typeParam);

        [OperationContract]
        PlateReferenceType GetSwitchScale_Boost(SwitchScaleReferenceType typeParam);

        [OperationContract]
        int GetSwitchScale_BalancedSeconds(SwitchScaleReferenceType typeParam);
        [OperationContract]
        int GetSwitchScale_BalancedMilliseconds(SwitchScaleReferenceType typeParam);
        #endregion

        #region Scoring Elements

        /// <summary>
        /// When OperationContract is called, it's going to request all blue scoring elements.
        /// </summary>
        [OperationContract]
        void BlueScoringElementsRequestUpdate();

        /// <summary>
        /// When OperationContract is called, it's going to request all red scoring elements.
        /// </summary>
        [OperationContract]
        void RedScoringElementsRequestUpdate();

        /// <summary>
        /// When OperationContract is called, it's going to request all scale/switch scoring elements.
        /// </summary>
        [OperationContract]
        void ScaleSwitchElementsRequestUpdate();

        /// <summary>
        /// When OperationContract is called, it's going to request all field test elements.
        /// </summary>
        [OperationContract]
        void FieldTestElementsRequestUpdate();

        /// <summary>
        /// The field-test readings are read-only properties with no parameter, so each alliance and
        /// vault combination has its own member.
        /// </summary>
        PlateReferenceType GetFieldTest_SwitchLeftSensors { [OperationContract] get; }

        PlateReferenceType GetFieldTest_SwitchRightSensors { [OperationContract] get; }

        PlateReferenceType GetFieldTest_ScaleSensors { [OperationContract] get; }

        int GetFieldTestVault_Boost_CubeCount_Blue { [OperationContract] get; }

        int GetFieldTestVault_Boost_CubeCount_Red { [OperationContract] get; }

        int GetFieldTestVault_Force_CubeCount_Blue { [OperationContract] get; }

        int GetFieldTestVault_Force_CubeCount_Red { [OperationContract] get; }

        int GetFieldTestVault_Levitate_CubeCount_Blue { [OperationContract] get; }

        int GetFieldTestVault_Levitate_CubeCount_Red { [OperationContract] get; }

        bool GetFieldTestVault_Boost_Button_Blue { [OperationContract] get; }

        bool GetFieldTestVault_Boost_Button_Red { [OperationContract] get; }

        bool GetFieldTestVault_Force_Button_Blue { [OperationContract] get; }

        bool GetFieldTestVault_Force_Button_Red { [OperationContract] get; }

        bool GetFieldTestVault_Levitate_Button_Blue { [OperationContract] get; }

        bool GetFieldTestVault_Levitate_Button_Red { [OperationContract] get; }
        #endregion

        #region Game Specific

        /// <summary>
        /// This is read-only to clients; the contract gives no way to set it.
        /// </summary>
        string GameSpecificData { [OperationContract] get; }

        #endregion
    }
}
