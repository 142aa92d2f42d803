/*
 * Defines what the event wizard controller offers its views and sub-controllers. This covers
 * wizard startup, WPA key handling, match schedule calculation and generation, award assignment,
 * district point calculation, data download and event database commands, archiving with upload,
 * and access to the currently active event. Sub-controllers reach the shared group through their
 * settable reference back to this controller. The two commands are ICommand properties, so views
 * can bind to them.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using RALVIDOR.EventWizard.Module.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RALVIDOR.EventWizard.Module.Interfaces
{
    public interface IEventWizardController: IController
    {


        #region Methods called by the views *****************************************************

        #region Create RALVIDOR Database Methods *****************************************************

        void OnOpenEventWizard();

        void SetFieldToAwardsMode();

        void OnGenerateWPAKeys();

        void OnExportWPAKeys(string exportFilePath);

        void OnClearWPAKeys();

        #endregion Create RALVIDOR Database Methods

        #region Event Schedules

        /// <summary>
        /// numberOfAlliances may be left out, in which case it arrives as null. The result is a
        /// match count.
        /// </summary>
        int CalculateTotalNumberOfMatchesRequired(int numberOfTeams, int matchesPerTeam, TournamentLevel tourneyLevel, int? numberOfAlliances = null);

        /// <summary>
        /// Takes both the event and schedule parameter ids, plus the same optional alliance count
        /// as the match total calculation.
        /// </summary>
        bool VerifyReadyForGenerateSchedule(Guid RALVIDOREventId, Guid RALVIDORScheduleParameterId, TournamentLevel tourneyLevel, int? numberOfAlliances = null);

        void OnGenerateMatchSchedule(Guid RALVIDORScheduleParameterId, TournamentLevel tourneyLevel);

        /// <summary>
        /// Takes the same team list, matches per team and undersized flag as
        /// RunMatchMakerFillInSchedule, so an estimate can be given for exactly those inputs.
        /// </summary>
        int GetMatchMakerTimeEstimate(List<Team> allEventTeams, int matchesPerTeam, bool undersizedTournament);

        void RunMatchMakerFillInSchedule(List<Team> allEventTeams, int matchesPerTeam, Guid RALVIDORScheduleDetailId, Guid RALVIDOREventId, TournamentLevel tourneyLevel, List<int> breakBeforeMatchNumbers, bool undersizedTournament);

        void ProcessImportFillInSchedule(string importFilePath, List<Team> allEventTeams, int matchesPerTeam, Guid RALVIDORScheduleDetailId, Guid RALVIDOREventId, TournamentLevel tourneyLevel);

        #endregion Event Schedules

        #region Event Awards

        void AudienceShowAwardAssignment(AudienceShowAwardAssignment param);
        #endregion Event Awards

        #endregion Methods called by the views

        #region Methods that can be called from any of the sub-controllers

        /// <summary>
        /// Returns the currently selected step index.
        /// </summary>
        int CurrentlySelectedStepIndex();

        void onCalculateInsertWildcardResults();

        bool CreateEvent_CheckPin(Guid RALVIDOREventId, Boolean hqPwd = false); 

        Task<bool> CalculateDistrictPointsAwardAssignments(Guid RALVIDORTeamId);
        Task<bool> CalculateDistrictPointsAllianceSelection();

        #endregion Methods that can be called from any of the sub-controllers

        #region Download-related properties and methods

        System.Windows.Input.ICommand DataDownloadCommand { get; }
        /// <summary>
        /// C# requires the out taskResult to be assigned on every normal return, so callers can
        /// read it whatever the bool result is.
        /// </summary>
        bool OnAwardAssignmentJudgesDataDownload(out AzureSyncTaskResult taskResult);

        System.Windows.Input.ICommand CreateEventDbCommand { get; }

        #endregion Download-related properties and methods

        #region Get Data Types

        /// <summary>
        /// Null is allowed, so callers must handle the case where no time is available.
        /// </summary>
        DateTime? TimeOfLastDataDownloadAzure { get; }

        void onCollateDownloadedAwardAssignments(List<AwardAssignmentsEventWizardModel> scorekeeperAssignments, List<AwardAssignmentsEventWizardModel> judgeAssignments);

        #endregion Get Data Types

        #region Archive & Upload Events

        Task<bool> ArchiveAndUpload(Boolean isOffseason);

        #endregion Archive & Upload Events

        void doReloadMatchPlayParticipantCache();
        void OnClearCurentlyActiveEvent();
        Guid CurrentlyActiveRALVIDOREventId();
        bool CurrentlyEventIsDistrictEvent
        {
            get;
        }

        /// <summary>
        /// This is an Autofac lifetime scope, and components resolved from it are disposed together
        /// with it.
        /// </summary>
        Autofac.ILifetimeScope ChildScope { get; }
    }
}
