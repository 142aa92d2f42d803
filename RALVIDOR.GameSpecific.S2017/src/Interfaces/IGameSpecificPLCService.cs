/*
 * WCF contract over the 2017 PLC. Per-alliance getters keyed by AllianceType read robot auto
 * states, fuel counts, touchpad states, rotor flags and steam flow speed. Write-only properties
 * drive the field-test outputs and touchpad and boiler control, and read-only booleans report I/O
 * status and gear sensors. Every exposed accessor carries OperationContract, so each read or write
 * is its own service call.
 */
using System.ServiceModel;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2017.Enums;

namespace RALVIDOR.GameSpecific.S2017.Interfaces
{
    [ServiceContract]
    public interface IGameSpecificPLCService
    {
        #region Methods

        /// <summary>
        /// Each Get method takes the alliance and returns the value for that alliance only.
        /// </summary>
        [OperationContract]
        RobotAutoType GetRobot1Auto(AllianceType typeParam);

        [OperationContract]
        RobotAutoType GetRobot2Auto(AllianceType typeParam);

        [OperationContract]
        RobotAutoType GetRobot3Auto(AllianceType typeParam);

        /// <summary>
        /// Fuel counts come back as short, matching the short fuel fields in
        /// ScoringElementChangedData.
        /// </summary>
        [OperationContract]
        short GetAutoFuelLow(AllianceType typeParam);

        [OperationContract]
        short GetAutoFuelHigh(AllianceType typeParam);

        [OperationContract]
        short GetTeleopFuelLow(AllianceType typeParam);

        [OperationContract]
        short GetTeleopFuelHigh(AllianceType typeParam);

        /// <summary>
        /// Touchpads report an EndGameType, either None or ReadyForTakeoff.
        /// </summary>
        [OperationContract]
        EndGameType GetTeleopTouchpadNear(AllianceType typeParam);

        [OperationContract]
        EndGameType GetTeleopTouchpadMiddle(AllianceType typeParam);

        [OperationContract]
        EndGameType GetTeleopTouchpadFar(AllianceType typeParam);

        [OperationContract]
        bool GetRotor1Engaged(AllianceType typeParam);

        [OperationContract]
        bool GetRotor2Engaged(AllianceType typeParam);

        [OperationContract]
        bool GetRotor3Engaged(AllianceType typeParam);

        [OperationContract]
        bool GetRotor4Engaged(AllianceType typeParam);

        [OperationContract]
        bool GetRotor1Auto(AllianceType typeParam);

        [OperationContract]
        bool GetRotor2Auto(AllianceType typeParam);

        [OperationContract]
        SteamFlowLightingType GetSteamflowSpeed(AllianceType typeParam);

        #endregion Methods

        /// <summary>
        /// These properties are setter-only, so callers cannot read back the last test selection
        /// through this contract.
        /// </summary>
        TouchpadDomeType FieldTest_TouchpadDome { [OperationContract] set; }
        RotorType FieldTest_AirshipRotor { [OperationContract] set; }
        RotorLightType FieldTest_AirshipRotorAutoLight { [OperationContract] set; }
        BoilerSerializerType FieldTest_BoilerSerializerBlue { [OperationContract] set; }
        BoilerSerializerType FieldTest_BoilerSerializerRed { [OperationContract] set; }

        bool Touchpads_Eligible { [OperationContract] set; }
        /// <summary>
        /// A short, so the timer value is limited to 32767.
        /// </summary>
        short Boiler_PostMatch_ShutdownTimer { [OperationContract] set; }

        #region IO Status

        /// <summary>
        /// Each of these flags has a bit of the same name in PLC_IO_STATUS_Type_GameSpecific.
        /// </summary>
        bool IoAirshipBlue { [OperationContract] get; }
        bool IoAirshipRed { [OperationContract] get; }
        bool IoBoilerBlue { [OperationContract] get; }
        bool IoBoilerRed { [OperationContract] get; }

        #endregion  IO Status

        #region Field Test

        /// <summary>
        /// One boolean per bit of FieldTestGearSensors, blue 1 to 4 and then red 1 to 4.
        /// </summary>
        bool FieldTestBlueGearSensor1 { [OperationContract] get; }
        bool FieldTestBlueGearSensor2 { [OperationContract] get; }
        bool FieldTestBlueGearSensor3 { [OperationContract] get; }
        bool FieldTestBlueGearSensor4 { [OperationContract] get; }
        bool FieldTestRedGearSensor1 { [OperationContract] get; }
        bool FieldTestRedGearSensor2 { [OperationContract] get; }
        bool FieldTestRedGearSensor3 { [OperationContract] get; }
        bool FieldTestRedGearSensor4 { [OperationContract] get; }

        #endregion Field Test
    }  // END interface IGameSpecificPLCService
}  // END namespace RALVIDOR.GameSpecific.S2017.Interfaces
