/*
 * Holds the state an audience display binds to: connection status, current and last match, match
 * time, bracket, tournament, background colour and the alliance-selection collections. When a new
 * value differs, every settable property follows the same sequence. It raises the changing
 * notification, stores the old value through SaveOriginalValue, assigns the field, then raises the
 * changed notification with the property name. Settings come from the shared Settings.Default
 * rather than from this object. The two collection properties notify only when a different
 * collection instance is assigned; adding or removing items is reported by the collection itself.
 */
namespace RALVIDOR.Infrastructure.Models
{
	#region using

	using System.Collections.ObjectModel;
	using RALVIDOR.Contract;

	#endregion using

	public class AudiencePresentationModel : Info
    {
        #region Private member
        /// <summary>
        /// Starts null, unlike the match fields, so bindings to tournament members have no source
        /// until a tournament is assigned.
        /// </summary>
        private FIRSTEventInfo _currentTournament;
		private MatchInfo _currentMatch;
		private MatchInfo _lastMatch;
        /// <summary>
        /// ARGB hex colour string used until CurrentBackgroundColor is set.
        /// </summary>
        private string _backgroundColor = "#FF36C610";
        private int _matchTime;
        private BracketInfo _bracket = new BracketInfo();

        private bool _connectedToRALVIDOR;
        private string _onlineStatus;
        /// <summary>
        /// Created empty here, so the getters return an empty collection until another one is
        /// assigned.
        /// </summary>
        private ObservableCollection<TeamRankingInfo> _availableTeamsForAlliance = new ObservableCollection<TeamRankingInfo>();
        private ObservableCollection<AllianceInfo> _alliances = new ObservableCollection<AllianceInfo>();
        #endregion Private member

        #region Constructors

        /// <summary>
		/// Initializes a new instance of the <see cref="AudiencePresentationModel"/> class.
		/// </summary>
		public AudiencePresentationModel()
		{
			// Both match slots start as empty MatchInfo objects, so bindings to their members have
			// a source before any match data arrives.
			this._currentMatch = new MatchInfo();
			this._lastMatch = new MatchInfo();
		}

		#endregion Constructors

        #region Connection Properties
        public bool ConnectedToRALVIDOR
        {
            get
            {
                return this._connectedToRALVIDOR;
            }
            set
            {
                // The guard skips all notifications and the original-value record when the same
                // value is assigned again.
                if (this._connectedToRALVIDOR != value)
                {
                    SendPropertyChanging();
                    // The previous value is recorded before the field is overwritten; swapping
                    // these two lines would save the new value instead.
                    this.SaveOriginalValue("ConnectedToRALVIDOR", this._connectedToRALVIDOR);
                    this._connectedToRALVIDOR = value;
                    SendPropertyChanged("ConnectedToRALVIDOR");
                }
            }
        }

        public string OnlineStatus
        {
            get
            {
                return this._onlineStatus;
            }
            set
            {
                // String comparison is by value, so assigning equal text held in a new string
                // raises nothing.
                if (this._onlineStatus != value)
                {
                    SendPropertyChanging();
                    this.SaveOriginalValue("OnlineStatus", this._onlineStatus);
                    this._onlineStatus = value;
                    SendPropertyChanged("OnlineStatus");
                }
            }
        }
		#endregion

		#region Public Properties
		public string CurrentBackgroundColor
		{
			get
			{
				return this._backgroundColor;
			}
            set
            {
                if (this._backgroundColor != value)
                {
                    SendPropertyChanging();
                    this.SaveOriginalValue("CurrentBackgroundColor", this._backgroundColor);
                    this._backgroundColor = value;
                    SendPropertyChanged("CurrentBackgroundColor");
                }
            }
		}

        public int MatchTime
        {
            get
            {
                return this._matchTime;
            }
            set
            {
                if (this._matchTime != value)
                {
                    SendPropertyChanging();
                    this.SaveOriginalValue("MatchTime", this._matchTime);
                    this._matchTime = value;
                    SendPropertyChanged("MatchTime");
                }
            }
        }

        public MatchInfo CurrentMatch
		{
			get
			{
				return this._currentMatch;
			}
			set
			{
                // This uses MatchInfo's != operator, so whether a different but equal object
                // counts as a change depends on that type.
                if (this._currentMatch != value)
                {
                    SendPropertyChanging();
                    this.SaveOriginalValue("CurrentMatch", this._currentMatch);
                    this._currentMatch = value;
                    SendPropertyChanged("CurrentMatch");
                }
			}
		}

        public MatchInfo LastMatch
        {
            get
            {
                return this._lastMatch;
            }
            set
            {
                if (this._lastMatch != value)
                {
                    SendPropertyChanging();
                    this.SaveOriginalValue("LastMatch", this._lastMatch);
                    this._lastMatch = value;
                    SendPropertyChanged("LastMatch");
                }
            }
        }

        public BracketInfo Bracket
        {
            get
            {
                return this._bracket;
            }
            set
            {
                if (this._bracket != value)
                {
                    SendPropertyChanging();
                    this.SaveOriginalValue("Bracket", this._bracket);
                    this._bracket = value;
                    SendPropertyChanged("Bracket");
                }
            }
        }

        public Settings Configuration
        {
            get
            {
                // Always returns the shared Settings.Default instance; the property has no setter,
                // and this model raises no change notification for it.
                return Settings.Default;
            }
        }

        public FIRSTEventInfo CurrentTournament
        {
            get
            {
                return this._currentTournament;
            }
            set
            {
                if (this._currentTournament != value)
                {
                    SendPropertyChanging();
                    this.SaveOriginalValue("CurrentTournament", this._currentTournament);
                    this._currentTournament = value;
                    SendPropertyChanged("CurrentTournament");
                }
            }
        }

        public ObservableCollection<TeamRankingInfo> AvailableTeamsForAlliance
        {
            get
            {
                return this._availableTeamsForAlliance;
            }
            set
            {
                // ObservableCollection does not overload !=, so this compares instances. Assigning
                // a new collection notifies, but modifying the existing one does not raise this
                // property's notification.
                if (this._availableTeamsForAlliance != value)
                {
                    SendPropertyChanging();
                    this.SaveOriginalValue("AvailableTeamsForAlliance", this._availableTeamsForAlliance);
                    this._availableTeamsForAlliance = value;
                    SendPropertyChanged("AvailableTeamsForAlliance");
                }
            }
        }

        public ObservableCollection<AllianceInfo> Alliances
        {
            get
            {
                return this._alliances;
            }
            set
            {
                if (this._alliances != value)
                {
                    SendPropertyChanging();
                    this.SaveOriginalValue("Alliances", this._alliances);
                    this._alliances = value;
                    SendPropertyChanged("Alliances");
                }
            }
        }
        #endregion
    }
}
