/*
 * Holds one team's details for the event wizard's team selection as bindable properties, copied
 * from a TeamDetailEventWizard in the constructor. Each public property reads and writes one
 * private field. Through Prism's SetProperty, it raises PropertyChanged only when the new value
 * differs, so bound controls refresh only on real changes. Unlike in the schedule view models, the
 * id here also notifies.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using Prism.Mvvm;
using System;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    public class TeamSelectionTeamViewModel : BindableBase
    {
        #region Class Variables

        /// <summary>
        /// Backing fields for the public properties below; wasAddedFromUI backs TeamWasAddedFromUI.
        /// </summary>
        private Guid ralvidorTeamId;
        private bool isActive;
        private bool wasAddedFromUI;
        private int teamNumber;
        private string teamName;
        private string teamNameLong;
        private bool wpaKeyGenerated;
        private WPAKeyStatusType? wpaKeyStatus;
        private int? rookieYear;
        private string location;
        private string city;
        private string state;
        private string country;
        private string createdBy;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="param">Param object to build the view model with.</param>
        public TeamSelectionTeamViewModel(TeamDetailEventWizard param)
        {
            // Every setter runs here, but no handler can be attached to the object yet, so these
            // notifications go unheard.
            this.RALVIDORTeamId = param.RALVIDORTeamId;
            this.IsActive = param.IsActive;
            this.TeamWasAddedFromUI = param.TeamWasAddedFromUI;
            this.TeamNumber = param.TeamNumber;
            this.TeamName = param.TeamName;
            this.TeamNameLong = param.TeamNameLong;
            this.WPAKeyGenerated = param.WPAKeyGenerated;
            // Nullable values are copied as they are, so a null status or rookie year stays null.
            this.WPAKeyStatus = param.WPAKeyStatus;
            this.RookieYear = param.RookieYear;
            this.Location = param.Location;
            this.City = param.City;
            this.State = param.State;
            this.Country = param.Country;
        }

        #endregion

        #region Public Variables

        public Guid RALVIDORTeamId
        {
            get => ralvidorTeamId;
            set => SetProperty(ref ralvidorTeamId, value);
        }

        /// <summary>
        /// Copied from the param and changeable by binding; changing it touches no other property.
        /// </summary>
        public bool IsActive
        {
            get => isActive;
            set => SetProperty(ref isActive, value);
        }

        /// <summary>
        /// The property name differs from its field name, wasAddedFromUI; binding paths use the
        /// property name.
        /// </summary>
        public bool TeamWasAddedFromUI
        {
            get => wasAddedFromUI;
            set => SetProperty(ref wasAddedFromUI, value);
        }

        public int TeamNumber
        {
            get => teamNumber;
            set => SetProperty(ref teamNumber, value);
        }

        public string TeamName
        {
            get => teamName;
            set => SetProperty(ref teamName, value);
        }

        public string TeamNameLong
        {
            get => teamNameLong;
            set => SetProperty(ref teamNameLong, value);
        }

        public string City
        {
            get => city;
            set => SetProperty(ref city, value);
        }

        public string State
        {
            get => state;
            set => SetProperty(ref state, value);
        }

        public string Country
        {
            get => country;
            set => SetProperty(ref country, value);
        }

        public bool WPAKeyGenerated
        {
            get => wpaKeyGenerated;
            set => SetProperty(ref wpaKeyGenerated, value);
        }

        /// <summary>
        /// SetProperty compares nullable values too, so a change from null to a value, or back,
        /// raises a notification.
        /// </summary>
        public WPAKeyStatusType? WPAKeyStatus
        {
            get => wpaKeyStatus;
            set => SetProperty(ref wpaKeyStatus, value);
        }

        public int? RookieYear
        {
            get => rookieYear;
            set => SetProperty(ref rookieYear, value);
        }

        /// <summary>
        /// Kept apart from City, State and Country; the constructor fills all four independently.
        /// </summary>
        public string Location
        {
            get => location;
            set => SetProperty(ref location, value);
        }

        #endregion
    }
}
