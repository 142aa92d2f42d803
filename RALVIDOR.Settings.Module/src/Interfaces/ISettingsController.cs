/*
 * Declares the contract a settings controller adds on top of IController. It covers one activation
 * handler per settings tab, authorization and off-season checks, and status queries and setters
 * for networking, routers, access points, PLC, sync, backup, score switch and team sign hardware.
 * It also covers data maintenance such as ranking recalculation, result replacement, match
 * truncation and purges. The interface holds no state and fixes no call order, so what each call
 * does is left to the implementer.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RALVIDOR.Settings.Module.Interfaces
{
    public interface ISettingsController : IController
    {
        void OnOpenSettings();
        /// <summary>
        /// Each tab has its own parameterless activation method, so a caller picks the method that
        /// matches the tab being shown.
        /// </summary>
        void onTabActivate_NetworkStatus();
        void onTabActivate_NetworkConfig();
        void onTabActivate_Sync();
        void onTabActivate_Backup();
        void onTabActivate_Hardware();
        void onTabActivate_Data();
        void onTabActivate_Displays();
        void onTabActivate_AudienceDisplays();
        void onTabActivate_TeamSignConfig();
        void onTabActivate_Multifield();


        Boolean Authorized(Boolean allowFtaIfOffSeason);
        Boolean AuthorizedFTA();
        Boolean InOffSeasonTimeOfYear();

        /// <summary>
        /// Being an ObservableCollection, a bound list is notified when items are added or removed.
        /// Replacing the whole collection through the setter raises no notification that this
        /// interface declares.
        /// </summary>
        ObservableCollection<String> SmartRouter_PossibleProfiles { get; set; }

        /// <summary>
        /// These status methods return void, so any status they gather must reach callers some
        /// other way than a return value.
        /// </summary>
        void GetWinNetStatus();
        void GetSmartRouterStatus();
        void GetRouterStatus();
        void GetAccessPointStatus();

        void RestartRalvidorServices();
        void ResetWinNet();
        /// <summary>
        /// All manual addressing values are plain strings, so the signature itself does no checking
        /// of IP, subnet, gateway or name server format.
        /// </summary>
        void SetSmartRouter(bool useDHCP, bool vpnEnabled, string vpnDesiredProfile, string manual_ip, string manual_subnet, string manual_gateway, string manual_ns1, string manual_ns2);
        void RebootSmartRouter();
        void SetInternalRouter(bool useVenueDHCP, string manual_ip, string manual_subnet, string manual_gateway, string manual_ns1, string manual_ns2);
        void SetAccessPointChannel_24GHz(AccessPointChannelsType_24GHz channel);
        void SetAccessPointChannel_5GHz(AccessPointChannelsType_5GHz channel, AccessPointFrequenciesType_5GHz width, AccessPointMinRates minRate, TestRobotsGroupType testGroup);
        void SetAccessPointFieldWifi(bool fieldWifiEnabled, bool useDefaults, String manual_ssid, String manual_wpakey);
        void SetPLCProtocol(PLCInterfaceType pLCInterfaceType);
        PLCInterfaceType GetPLCProtocol();
        void SetAzureSyncStatus(Boolean syncEnabled);
        Boolean GetAzureSyncStatus();
        void SetUSBBackupLocation(String path);
        string GetUSBBackupLocation();
        string GetHDDBackupLocation();

        AuxSCCConfigType GetAuxSCCConfig();
        void SetAuxSCCConfig(AuxSCCConfigType config);

        FieldAPTypes GetFieldAPTypeConfig();
        void SetFieldAPTypeConfig(FieldAPTypes config);

        void GatherAndExportServerDetails();

        void GetScoreSwitchStatus();
        void ResetScoreSwitchInterface(String interfaceId);


        TeamSignHWTypes GetTeamSignHWTypeConfig();
        void SetTeamSignHWTypeConfig(TeamSignHWTypes config);
        TeamSignTimeFormat GetTeamSignTimeFormatConfig();
        void SetTeamSignTimeFormatConfig(TeamSignTimeFormat config);

        /// <summary>
        /// Matches the PropertyChangedEventHandler delegate shape, so it can be attached with +=
        /// directly to a view model's PropertyChanged event.
        /// </summary>
        void hardwareConfigViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e);
        void teamSignConfigViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e);

        AuxIOConfigType GetAuxGoalConfig();
        void SetAuxGoalConfig(AuxIOConfigType config);


        void SetUseManualScoring(bool useManualScoring);

        void SetUpdateThresholds(Int32 cargoBonusLong, Int32 cargoAuto, Int32 cargoBonusShort);

        void SetUpdateMotorConfig(Boolean lowerPulse, Boolean upperPulse, Int32 pulseOnDuration, Int32 pulseOffDuration, Int32 fieldTestMotorDuration);

        String GetPrimaryFieldConnectionString();

        Boolean EventHasMultipleFields();

        FieldTypes GetFieldTypeConfig();
        void SetFieldTypeConfig(FieldTypes newConfig);

        void DataTab_RecalcRankingsDistrict();

        void ReplaceMatchResults(Guid originRALVIDORMatchId, Guid destinationRALVIDORScheduleDetailId);

        string CurrentlyActiveEventName();

        /// <summary>
        /// The new per-team match count is a plain int, so its type does not rule out zero or
        /// negative values.
        /// </summary>
        void doTruncateMatchesPerTeam(Guid RALVIDOREventId, TournamentLevel tourneyLevelParam, int newMatchesPerTeam);

        Dictionary<int, int> getMatchesPerTeamMatchNumbers();


        void Purge_AllEventData();

        void Purge_Alliances();

        void Reset_EventParticipants();

        void Purge_AwardAssignments();

        void Purge_MatchesAndResults(TournamentLevel tourneyLevel);

        /// <summary>
        /// Overload of the purge above that adds a match number alongside the tournament level.
        /// </summary>
        void Purge_MatchesAndResults(TournamentLevel tourneyLevel, int matchNumber);

        /// <summary>
        /// The only member that returns a Task, so callers can await it, unlike the other
        /// operations, which are synchronous.
        /// </summary>
        System.Threading.Tasks.Task ResetFTAAppSyncScopes();
    }
}
