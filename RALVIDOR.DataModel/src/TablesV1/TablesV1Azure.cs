/*
 * Defines the entity types for district rankings, event notes, event participants, registrations,
 * events, API accounts, matches, per-station match logs and status, system log rows and resources.
 * Most areas follow one shape: a base class holds the scalar columns, a plain subclass has
 * navigations to plain types, and an Azure subclass has navigations to the matching Azure types.
 * Constructors create empty lists for most collection navigations so callers can add to them
 * without a null check. EventParticipantBase, EventRegistrationBase, FIRSTEventBase and
 * ResourceBase compare by key fields, with == and != delegating to the instance Equals.
 * ResourceComparer applies the same resource rule as an IEqualityComparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.DataModel.TablesV1
{
    #region District Ranking

    /// <summary>
    /// Both variants take their columns from DistrictRankingEventBase. This one reaches the event
    /// and team through a single EventParticipant, while the Azure variant below has separate
    /// FIRSTEvent and Team navigations.
    /// </summary>
    public class DistrictRankingEvent : DistrictRankingEventBase
    {
        public virtual EventParticipant EventParticipant { get; set; }
    }
    
    public class DistrictRankingEventAzure : DistrictRankingEventBase
    {
        public virtual FIRSTEventAzure FIRSTEvent { get; set; }
        public virtual TeamAzure Team { get; set; }
    }

    #endregion District Ranking

    #region District Ranking old

    /// <summary>
    /// Holds a team's district standing for one season in fixed slots: two district events and a
    /// district championship, each with a nullable event id, four integer point parts and a double
    /// total. Equality is not overridden, so instances compare by reference.
    /// </summary>
    public class DistrictRankingBase_old
    {
        public Guid RALVIDORDistrictId { get; set; }

        public Guid RALVIDORSeasonId { get; set; }

        public Guid RALVIDORTeamId { get; set; }

        public Guid? RALVIDOREventId1 { get; set; }

        public Guid? RALVIDOREventId2 { get; set; }

        public Guid? RALVIDOREventIdDCMP { get; set; }

        public bool DCMPPlayedInParentEvent { get; set; }

        public bool QualifiedDCMP { get; set; }

        public bool QualifiedFCMP { get; set; }

        /// <summary>
        /// Totals are doubles while the point parts are ints. Nothing in this class sums the parts
        /// into TotalPoints or checks them against it.
        /// </summary>
        public int Ranking { get; set; }

        public double TotalPoints { get; set; }

        public double Event1TotalPoints { get; set; }

        public double Event2TotalPoints { get; set; }

        public double DistrictChampionshipTotalPoints { get; set; }

        public int TeamAgePoints { get; set; }

        public double TotalNetAdjustmentPoints { get; set; }

        public int Event1QualPoints { get; set; }

        public int Event1AlliancePoints { get; set; }

        public int Event1PlayoffPoints { get; set; }

        public int Event1AwardPoints { get; set; }

        public int Event2QualPoints { get; set; }

        public int Event2AlliancePoints { get; set; }

        public int Event2PlayoffPoints { get; set; }

        public int Event2AwardPoints { get; set; }

        public int DistCmpQualPoints { get; set; }

        public int DistCmpAlliancePoints { get; set; }

        public int DistCmpPlayoffPoints { get; set; }

        public int DistCmpAwardPoints { get; set; }

        /// <summary>
        /// Eight integer tie-break slots. This class gives them no meaning or order beyond their
        /// numbering.
        /// </summary>
        public int TieSort1 { get; set; }

        public int TieSort2 { get; set; }

        public int TieSort3 { get; set; }

        public int TieSort4 { get; set; }

        public int TieSort5 { get; set; }

        public int TieSort6 { get; set; }

        public int TieSort7 { get; set; }

        public int TieSort8 { get; set; }

        public string AdjustmentNotesComments { get; set; }

        public DateTime CreatedOn { get; set; }

        public string CreatedBy { get; set; }

        public DateTime ModifiedOn { get; set; }

        public string ModifiedBy { get; set; }
    }

    /// <summary>
    /// Adds a navigation for each id in the base: District, Season and Team for the required ids,
    /// and Event1, Event2 and DCMP for the three nullable event ids, all typed as FIRSTEventAzure.
    /// </summary>
    public class DistrictRankingAzure_old : DistrictRankingBase_old
    {
        public virtual DistrictAzure District { get; set; }

        public virtual SeasonAzure Season { get; set; }

        public virtual TeamAzure Team { get; set; }

        public virtual FIRSTEventAzure Event1 { get; set; }

        public virtual FIRSTEventAzure Event2 { get; set; }
        public virtual FIRSTEventAzure DCMP { get; set; }
    }

    #endregion District Ranking old

    #region EventNote

    /// <summary>
    /// Abstract, so only its three subclasses are ever created. EventNote and EventNoteHistorical
    /// add no members, which gives them identical columns.
    /// </summary>
    public abstract class EventNoteBase
    {
        public Guid RALVIDOREventNoteId { get; set; }
        public Guid RALVIDOREventId { get; set; }
        /// <summary>
        /// Match and team ids are nullable, so a note can be tied to the event alone, to a match,
        /// to a team, or to both.
        /// </summary>
        public Guid? RALVIDORMatchId { get; set; }
        public Guid? RALVIDORTeamId { get; set; }
        /// <summary>
        /// EventNoteType, IssueType and ResolutionStatus are free strings rather than enums, so
        /// this class accepts any value.
        /// </summary>
        public string EventNoteType { get; set; }
        public string Note { get; set; }
        public string IssueType { get; set; }
        public string ResolutionStatus { get; set; }
        public bool IsPrivate { get; set; }
        /// <summary>
        /// IsDeleted is an ordinary column, and nothing in this class filters out notes that have
        /// it set.
        /// </summary>
        public bool IsDeleted { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
        /// <summary>
        /// Held as a raw byte array that no code here reads. Equality is left as reference equality
        /// for notes.
        /// </summary>
        public byte[] RowVersion { get; set; }
    }

    public class EventNote : EventNoteBase
    {
    }

    public class EventNoteHistorical : EventNoteBase
    {
    }

    /// <summary>
    /// Of the three note variants, only this one has a navigation, to its FIRSTEventAzure.
    /// </summary>
    public class EventNoteAzure : EventNoteBase
    {
        public virtual FIRSTEventAzure FIRSTEvent { get; set; }
    }
    #endregion EventNote

    #region EventParticipant

    /// <summary>
    /// Identity is the pair (RALVIDOREventId, RALVIDORTeamId). IsActive, WPAKey, alliance data and audit
    /// fields never affect equality or hashing.
    /// </summary>
    public class EventParticipantBase : IEquatable<EventParticipantBase>
    {
        public Guid RALVIDOREventId { get; set; }

        public Guid RALVIDORTeamId { get; set; }

        public bool IsActive { get; set; }

        public string WPAKey { get; set; }

        public WPAKeyStatusType? WPAKeyStatus { get; set; }

        public CardStatusType? CardCarryQualification { get; set; }

        public bool WasAddedFromUI { get; set; }
        /// <summary>
        /// Both are nullable, so a participant outside any alliance can leave them unset. The two
        /// values are not checked against each other here.
        /// </summary>
        public int? AllianceNumber { get; set; }
        public AllianceParticipantType? AllianceParticipantType { get; set; }

        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }

        /// <summary>
        /// The hash uses only the two key fields, so changing RALVIDOREventId or RALVIDORTeamId while the
        /// object sits in a HashSet or dictionary strands the entry. XOR is order-blind: (event A,
        /// team B) and (event B, team A) share a hash but are not equal, and equal ids give 0.
        /// </summary>
        public override int GetHashCode()
        {
            var h1 = RALVIDOREventId.GetHashCode();
            var h2 = RALVIDORTeamId.GetHashCode();
            return h1 ^ h2;
        }

        /// <summary>
        /// The as cast gives null for any object that is not an EventParticipantBase, such as an
        /// EventRegistrationBase with the same two ids. Such comparisons return false rather than
        /// throwing.
        /// </summary>
        public override bool Equals(object obj) { return Equals(obj as EventParticipantBase); }

        public bool Equals(EventParticipantBase other)
        {
            // This null test runs through the overloaded operator == below. For a non-null other,
            // that operator calls other.Equals(null), which reaches this line with a null
            // argument, where ReferenceEquals(null, null) ends the chain. The result is false
            // without looping.
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // No GetType check is made, so an EventParticipant and an EventParticipantAzure with
            // the same event and team ids are equal.
            return ((RALVIDOREventId == other.RALVIDOREventId) && (RALVIDORTeamId == other.RALVIDORTeamId));
        }

        /// <summary>
        /// Two nulls give true through ReferenceEquals, and a null left with a non-null right gives
        /// false. Otherwise the instance Equals decides, and it handles a null right.
        /// </summary>
        public static bool operator ==(EventParticipantBase left, EventParticipantBase right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (((object)left == null))
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// The exact negation of operator == for every mix of null and non-null operands.
        /// </summary>
        public static bool operator !=(EventParticipantBase left, EventParticipantBase right)
        {
            if (ReferenceEquals(left, right))
                return false;
            if (((object)left == null))
                return true;
            return !left.Equals(right);
        }
    }

    public class EventParticipant : EventParticipantBase
    {
        /// <summary>
        /// Each collection navigation starts as an empty list so callers can add to it at once. The
        /// single-valued navigations start null.
        /// </summary>
        public EventParticipant()
        {
            StationStatuses = new List<MatchStationStatus>();
            Stations = new List<ScheduleStation>();
            StationLogs = new List<MatchStationLog>();
        }

        public virtual Alliance Alliance { get; set; }
        public virtual TeamRanking TeamRanking { get; set; }
        public virtual DistrictRankingEvent DistrictRankingEvent { get; set; }
        public virtual ICollection<ScheduleStation> Stations { get; set; }
        public virtual ICollection<MatchStationLog> StationLogs { get; set; }
        public virtual ICollection<MatchStationStatus> StationStatuses { get; set; }
    }
    /// <summary>
    /// Besides using Azure types throughout, this variant adds Team and FIRSTEvent navigations and
    /// has no DistrictRankingEvent link, unlike EventParticipant above.
    /// </summary>
    public class EventParticipantAzure : EventParticipantBase
    {
        public EventParticipantAzure()
        {
            StationStatuses = new List<MatchStationStatusAzure>();
            Stations = new List<ScheduleStationAzure>();
            StationLogs = new List<MatchStationLogAzure>();
        }

        public virtual TeamAzure Team { get; set; }
        public virtual AllianceAzure Alliance { get; set; }
        public virtual TeamRankingAzure TeamRanking { get; set; }
        public virtual FIRSTEventAzure FIRSTEvent { get; set; }
        public virtual ICollection<ScheduleStationAzure> Stations { get; set; }
        public virtual ICollection<MatchStationLogAzure> StationLogs { get; set; }
        public virtual ICollection<MatchStationStatusAzure> StationStatuses { get; set; }
    }

    #endregion EventParticipant

    #region EventRegistration

    /// <summary>
    /// Identity is the pair (RALVIDOREventId, RALVIDORTeamId), with the same rules as EventParticipantBase.
    /// PitAddress, IsDeclined and IsActive play no part.
    /// </summary>
    public class EventRegistrationBase : IEquatable<EventRegistrationBase>
    {
        public Guid RALVIDOREventId { get; set; }

        public Guid RALVIDORTeamId { get; set; }

        public bool IsActive { get; set; }

        public string PitAddress { get; set; }

        /// <summary>
        /// IsDeclined and IsActive are independent flags. Nothing here stops a row from being both
        /// active and declined.
        /// </summary>
        public bool IsDeclined { get; set; }

        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }

        public override int GetHashCode()
        {
            var h1 = RALVIDOREventId.GetHashCode();
            var h2 = RALVIDORTeamId.GetHashCode();
            return h1 ^ h2;
        }

        public override bool Equals(object obj) { return Equals(obj as EventRegistrationBase); }

        /// <summary>
        /// Follows the same steps as EventParticipantBase.Equals: the null test goes through the
        /// overloaded operator and stops at ReferenceEquals, then both ids must match.
        /// </summary>
        public bool Equals(EventRegistrationBase other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return ((RALVIDOREventId == other.RALVIDOREventId) && (RALVIDORTeamId == other.RALVIDORTeamId));
        }

        public static bool operator ==(EventRegistrationBase left, EventRegistrationBase right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (((object)left == null))
                return false;
            return left.Equals(right);
        }

        public static bool operator !=(EventRegistrationBase left, EventRegistrationBase right)
        {
            if (ReferenceEquals(left, right))
                return false;
            if (((object)left == null))
                return true;
            return !left.Equals(right);
        }
    }

    /// <summary>
    /// An EventRegistration and an EventRegistrationAzure with the same ids compare equal, since
    /// only the ids are checked, not the runtime type.
    /// </summary>
    public class EventRegistration : EventRegistrationBase
    {
        public virtual Team Team { get; set; }
        public virtual FIRSTEvent FIRSTEvent { get; set; }
    }
    public class EventRegistrationAzure : EventRegistrationBase
    {
        public virtual TeamAzure Team { get; set; }
        public virtual FIRSTEventAzure FIRSTEvent { get; set; }
    }
    #endregion EventRegistration

    #region EventWeek
    /// <summary>
    /// Provides the start date and end date for the calendar dates for a numbered event week.
    /// </summary>
    public class EventWeek
    {
        /// <summary>
        /// Week number.
        /// </summary>
        public int WeekNumber { get; set; }

        /// <summary>
        /// Starting Date.
        /// </summary>
        public DateTime WeekStart { get; set; }

        /// <summary>
        /// Ending Date.
        /// </summary>
        public DateTime WeekEnd { get; set; }
    }

    #endregion

    #region ExternalApiAuth

    /// <summary>
    /// Holds an external API account with an AuthorizationKey Guid and audit fields. There is no
    /// equality override. ModifiedOn is nullable here, so an account that was never modified can
    /// leave it null.
    /// </summary>
    public class ExtApiAuth
    {
        public string UserName { get; set; }

        public Guid AuthorizationKey { get; set; }

        public string Organization { get; set; }

        /// <summary>
        /// Code that reads or writes IsHQ gets a compiler warning from the Obsolete attribute, but
        /// the property still has a public getter and setter like the others.
        /// </summary>
        [Obsolete("HQ is now authorized at the service method level, indepedent of other security settings that would normally disqualify the user for the requested service.")]
        public bool IsHQ { get; set; }

        public bool IsActive { get; set; }

        public string ContactName { get; set; }

        public string ContactEmail { get; set; }

        public string ActivationToken { get; set; }

        /// <summary>
        /// Nullable, so an account can exist before any TermsAgree time is set.
        /// </summary>
        public DateTime? TermsAgree { get; set; }

        /// <summary>
        /// ServiceDisabled, ServiceDisabledDate and ServiceDisabledReason are separate columns.
        /// Setting the flag fills neither of the other two.
        /// </summary>
        public bool ServiceDisabled { get; set; }

        public DateTime? ServiceDisabledDate { get; set; }

        public string ServiceDisabledReason { get; set; }

        public bool EmailSent { get; set; }

        public string Notes { get; set; }

        public DateTime CreatedOn { get; set; }

        public string CreatedBy { get; set; }

        public DateTime? ModifiedOn { get; set; }

        public string ModifiedBy { get; set; }
    }

    #endregion

    #region FieldApiAuth

    /// <summary>
    /// Shares ExtApiAuth's core account fields and adds an AppType string. ModifiedOn is
    /// non-nullable here, so a new instance holds DateTime.MinValue until it is set.
    /// </summary>
    public class FieldApiAuth
    {
        public string UserName { get; set; }

        public Guid AuthorizationKey { get; set; }

        public string AppType { get; set; }

        public bool IsActive { get; set; }

        public string Organization { get; set; }

        public string ContactName { get; set; }

        public string ContactEmail { get; set; }

        public DateTime CreatedOn { get; set; }

        public string CreatedBy { get; set; }

        public DateTime ModifiedOn { get; set; }

        public string ModifiedBy { get; set; }
    }

    #endregion

    #region Event

    /// <summary>
    /// Equality and hashing use RALVIDOREventId alone. The nullable EventId and every other column are
    /// ignored, so two copies of an event with different names but the same RALVIDOREventId are equal.
    /// </summary>
    public abstract class FIRSTEventBase : IEquatable<FIRSTEventBase>
    {
        public Guid RALVIDOREventId { get; set; }

        public Guid? RALVIDORDistrictId { get; set; }

        public int? EventId { get; set; }

        public string EventName { get; set; }

        public bool IsPublic { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public int WeekNumber { get; set; }

        public string Venue { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string StateProv { get; set; }

        public string Country { get; set; }

        public string Website { get; set; }

        public string Webcast { get; set; }

        public string Timezone { get; set; }

        public bool IsActive { get; set; }

        public TournamentLevel ActiveTournamentLevel { get; set; }

        public PlayoffSizeTypes AllianceCount { get; set; }

        public AllianceSelectionType AllianceSelectionType { get; set; }

        public bool WasAddedFromUI { get; set; }

        public int NumberOfFields { get; set; }

        public string PinCode { get; set; }

        public int TeamCapacity { get; set; }

        public Guid? ParentRALVIDOREventId { get; set; }

        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }

        /// <summary>
        /// Since this is the only hashed field, RALVIDOREventId must stay fixed while the event is held
        /// in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            return this.RALVIDOREventId.GetHashCode();
        }

        /// <summary>
        /// A FIRSTEvent and a FIRSTEventAzure with the same RALVIDOREventId are equal, because only
        /// the id is compared and the runtime type is not.
        /// </summary>
        public override bool Equals(object obj) { return Equals(obj as FIRSTEventBase); }

        public bool Equals(FIRSTEventBase other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return (this.RALVIDOREventId == other.RALVIDOREventId);
        }

        /// <summary>
        /// Same null handling as the participant operators: two nulls are equal, and exactly one
        /// null is not.
        /// </summary>
        public static bool operator ==(FIRSTEventBase left, FIRSTEventBase right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (((object)left == null))
                return false;
            return left.Equals(right);
        }

        public static bool operator !=(FIRSTEventBase left, FIRSTEventBase right)
        {
            if (ReferenceEquals(left, right))
                return false;
            if (((object)left == null))
                return true;
            return !left.Equals(right);
        }
    }

    /// <summary>
    /// The constructor fills ChildEvents and EventRegistrations with empty lists. Their setters are
    /// private, so code outside the class changes these lists in place rather than replacing them.
    /// </summary>
    public class FIRSTEvent : FIRSTEventBase
    {
        public FIRSTEvent()
        {
            ChildEvents = new List<FIRSTEvent>();
            EventRegistrations = new List<EventRegistration>();
        }

        /// <summary>
        /// ParentEvent is not virtual, unlike the other navigations here, so a derived type cannot
        /// override it.
        /// </summary>
        public FIRSTEvent ParentEvent { get; set; }
        public virtual ICollection<FIRSTEvent> ChildEvents { get; private set; }

        public virtual Tournament Tournament { get; set; }
        public virtual District District { get; set; }

        public virtual ICollection<EventRegistration> EventRegistrations { get; private set; }
    }
    /// <summary>
    /// Every collection navigation is created empty in the constructor and has a private setter.
    /// Outside code can only add to or remove from the existing lists.
    /// </summary>
    public class FIRSTEventAzure : FIRSTEventBase
    {
        public FIRSTEventAzure()
        {
            ChildEvents = new List<FIRSTEventAzure>();
            EventRegistrations = new List<EventRegistrationAzure>();
            EventParticipants = new List<EventParticipantAzure>();
            FIRSTEventDetails = new List<FIRSTEventDetailAzure>();
            Alliances = new List<AllianceAzure>();
            ScheduleDetails = new List<ScheduleDetailAzure>();
            ScheduleParameters = new List<ScheduleParameterAzure>();
            TeamRankings = new List<TeamRankingAzure>();
            Matches = new List<MatchAzure>();
            ResourceAssignments = new List<ResourceAssignmentAzure>();
            DistrictRankingTeamEvents = new List<DistrictRankingEventAzure>();
        }

        public FIRSTEventAzure ParentEvent { get; set; }
        public virtual ICollection<FIRSTEventAzure> ChildEvents { get; private set; }
        public virtual TournamentAzure Tournament { get; set; }
        public virtual DistrictAzure District { get; set; }
        public virtual ICollection<AllianceAzure> Alliances { get; private set; }
        public virtual ICollection<FIRSTEventDetailAzure> FIRSTEventDetails { get; private set; }
        public virtual ICollection<ScheduleDetailAzure> ScheduleDetails { get; private set; }
        public virtual ICollection<ScheduleParameterAzure> ScheduleParameters { get; private set; }
        public virtual ICollection<TeamRankingAzure> TeamRankings { get; private set; }
        public virtual ICollection<MatchAzure> Matches { get; private set; }
        public virtual ICollection<EventRegistrationAzure> EventRegistrations { get; private set; }
        public virtual ICollection<EventParticipantAzure> EventParticipants { get; private set; }
        public virtual ICollection<ResourceAssignmentAzure> ResourceAssignments { get; private set; }
        public virtual ICollection<DistrictRankingEventAzure> DistrictRankingTeamEvents { get; private set; }
    }

    /// <summary>
    /// Takes its columns from FIRSTEventDetailBase and adds only the back-reference to
    /// FIRSTEventAzure.
    /// </summary>
    public class FIRSTEventDetailAzure : FIRSTEventDetailBase
    {
        public virtual FIRSTEventAzure FIRSTEvent { get; set; }
    }

    #endregion Event

    #region SelvibexInternalPermission

    /// <summary>
    /// Pairs a Role string with a Page string and two independent View and Edit flags. Nothing here
    /// requires View when Edit is set, and instances compare by reference.
    /// </summary>
    public class SelvibexInternalPermission
    {
        public string Role { get; set; }
        public string Page { get; set; }
        public bool View { get; set; }
        public bool Edit { get; set; }
    }

    #endregion

    #region Match

    /// <summary>
    /// Scalar columns shared by Match and MatchAzure: ids, play number, field type, a set of phase
    /// timestamps, scores, score details and audit fields. Equality is not overridden.
    /// </summary>
    public class MatchBase
    {
        public System.Guid RALVIDORMatchId { get; set; }
        public System.Guid RALVIDORScheduleDetailId { get; set; }
        public int PlayNumber { get; set; }
        public FieldTypes FieldType { get; set; }
        /// <summary>
        /// Each phase time is nullable and can be left unset. This class enforces no order between
        /// the timestamps.
        /// </summary>
        public System.Nullable<System.DateTime> InitialPreStartTime { get; set; }
        public System.Nullable<System.DateTime> FinalPreStartTime { get; set; }
        /// <summary>
        /// PreStartCount is a plain int kept apart from the two pre-start times, and nothing here
        /// updates it.
        /// </summary>
        public int PreStartCount { get; set; }
        public System.Nullable<System.DateTime> AutoStartTime { get; set; }
        public System.Nullable<System.DateTime> AutoEndTime { get; set; }
        public System.Nullable<System.DateTime> TeleopStartTime { get; set; }
        public System.Nullable<System.DateTime> TeleopEndTime { get; set; }
        public System.Nullable<System.DateTime> RefCommitTime { get; set; }
        public System.Nullable<System.DateTime> ScoreKeeperCommitTime { get; set; }
        public System.Nullable<System.DateTime> PostMatchTime { get; set; }
        public System.Nullable<System.DateTime> CancelMatchTime { get; set; }
        public TimeSpan? CycleTime { get; set; }
        /// <summary>
        /// Scores, penalties and auto scores are separate ints per alliance. This class derives
        /// none of them from the others.
        /// </summary>
        public int RedScore { get; set; }
        public int BlueScore { get; set; }
        public int RedPenalty { get; set; }
        public int BluePenalty { get; set; }
        public int RedAutoScore { get; set; }
        public int BlueAutoScore { get; set; }
        /// <summary>
        /// Stored as opaque bytes that this class never reads.
        /// </summary>
        public byte[] ScoreDetails { get; set; }
        public bool HeadRefReview { get; set; }
        public string VideoUrl { get; set; }
        /// <summary>
        /// Nullable here, while the schedule detail id above is a required Guid.
        /// </summary>
        public System.Nullable<System.Guid> RALVIDOREventId { get; set; }
        public System.DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
        public byte[] RowVersion { get; set; }
    }
    public class Match : MatchBase
    {
        /// <summary>
        /// Both station collections start as empty lists. ScheduleDetail stays null until it is
        /// assigned.
        /// </summary>
        public Match()
        {
            StationStatuses = new List<MatchStationStatus>();
            StationLogs = new List<MatchStationLog>();
        }
        public virtual ICollection<MatchStationStatus> StationStatuses { get; set; }
        public virtual ICollection<MatchStationLog> StationLogs { get; set; }
        public virtual ScheduleDetail ScheduleDetail { get; set; }
    }
    /// <summary>
    /// Only the Azure variant has a direct Event navigation alongside ScheduleDetail.
    /// </summary>
    public class MatchAzure : MatchBase
    {
        public MatchAzure()
        {
            StationStatuses = new List<MatchStationStatusAzure>();
            StationLogs = new List<MatchStationLogAzure>();
        }
        public virtual ICollection<MatchStationStatusAzure> StationStatuses { get; set; }
        public virtual ICollection<MatchStationLogAzure> StationLogs { get; set; }
        public virtual ScheduleDetailAzure ScheduleDetail { get; set; }
        public virtual FIRSTEventAzure Event { get; set; }
    }

    #endregion Match

    #region MatchStationLog

    /// <summary>
    /// Each row carries a match id with an alliance and a station. The event and team ids are
    /// nullable, so a log row can exist for a station with no team. Rates are nullable ints, and
    /// the log payloads are byte arrays this class never interprets.
    /// </summary>
    public class MatchStationLogBase
    {
        public System.Guid RALVIDORMatchId { get; set; }
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }
        public System.Nullable<System.Guid> RALVIDOREventId { get; set; }
        public System.Nullable<System.Guid> RALVIDORTeamId { get; set; }
        /// <summary>
        /// Held as raw bytes, unlike ResourceBase.MACAddress, which is a string.
        /// </summary>
        public byte[] RadioMACAddress { get; set; }
        public System.Nullable<int> MaxRxRate { get; set; }
        public System.Nullable<int> MinRxRate { get; set; }
        public System.Nullable<int> MaxTxRate { get; set; }
        public System.Nullable<int> MinTxRate { get; set; }
        public byte[] RobotVersionData { get; set; }
        public byte[] RobotUsageData { get; set; }
        public byte[] RobotTrackingData { get; set; }
        public byte[] DSLogData { get; set; }
        public byte[] DSTimeStampedLogData { get; set; }
        public byte[] RALVIDORLogData { get; set; }
    }
    public class MatchStationLog : MatchStationLogBase
    {
        public virtual Match Match { get; set; }
        public virtual EventParticipant EventParticipant { get; set; }
    }
    public class MatchStationLogAzure : MatchStationLogBase
    {
        public virtual MatchAzure Match { get; set; }
        public virtual EventParticipantAzure EventParticipant { get; set; }
    }

    #endregion MatchStationLog

    #region MatchStationStatus

    /// <summary>
    /// Uses the same RALVIDORMatchId, Alliance and Station columns as MatchStationLogBase. Card and
    /// CardEffective are separate CardStatusType values with no link between them in this class.
    /// </summary>
    public class MatchStationStatusBase
    {
        public System.Guid RALVIDORMatchId { get; set; }
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }
        public System.Nullable<System.Guid> RALVIDOREventId { get; set; }
        public System.Nullable<System.Guid> RALVIDORTeamId { get; set; }
        public bool Disqualified { get; set; }
        public CardStatusType Card { get; set; }
        public CardStatusType CardEffective { get; set; }
        public bool BypassedAtStart { get; set; }

    }
    public class MatchStationStatus : MatchStationStatusBase
    {
        public virtual Match Match { get; set; }
        public virtual EventParticipant EventParticipant { get; set; }
    }
    public class MatchStationStatusAzure : MatchStationStatusBase
    {
        public virtual MatchAzure Match { get; set; }
        public virtual EventParticipantAzure EventParticipant { get; set; }
    }

    #endregion MatchStationStatus

    #region NLog

    /// <summary>
    /// NLog is abstract, so RALVIDORSystemLog is the type actually instantiated for these log rows.
    /// </summary>
    public abstract class NLog
    {
        /// <summary>
        /// Level, Logger and Exception are plain strings, so a row keeps whatever text the writer
        /// supplies, unchecked.
        /// </summary>
        public Guid ID { get; set; }
        public string ComputerName { get; set; }
        public DateTime Date { get; set; }
        public string Thread { get; set; }
        public string Level { get; set; }
        public string Logger { get; set; }
        public string Message { get; set; }
        public string Exception { get; set; }
    }

    public class RALVIDORSystemLog : NLog
    {
    }

    #endregion

    #region Resource

    #region Resource

    /// <summary>
    /// When PeopleId is set it identifies the resource. Otherwise RALVIDORResourceId does.
    /// </summary>
    public abstract class ResourceBase : IEquatable<ResourceBase>
    {
        public Guid RALVIDORResourceId { get; set; }
        public int? PeopleId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string MACAddress { get; set; }
        public string SlackID { get; set; }
        public string TeamviewerID { get; set; }
        public string TeamviewerDeviceID { get; set; }
        public string Barcode { get; set; }
        public string ResourceType { get; set; }
        public string TruckRouteID { get; set; }
        public bool IsActive { get; set; }
        public Guid? RALVIDORResourceGroupId { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }

        /// <summary>
        /// When PeopleId has a value the hash is that number, so PeopleId 42 hashes to 42.
        /// RALVIDORResourceId is used only when PeopleId is null, which keeps the hash in step with
        /// Equals below.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.PeopleId.HasValue)
            {
                return this.PeopleId.GetHashCode();
            }
            else
            {
                return this.RALVIDORResourceId.GetHashCode();
            }
        }

        /// <summary>
        /// Objects that are not a ResourceBase become null through the as cast and compare unequal.
        /// </summary>
        public override bool Equals(object obj) { return Equals(obj as ResourceBase); }

        public bool Equals(ResourceBase other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // If either side has a PeopleId, only PeopleId is compared and RALVIDORResourceId is
            // ignored, so two rows with different RALVIDORResourceId but the same PeopleId are equal,
            // and a row with a PeopleId never equals one without. When neither has one,
            // RALVIDORResourceId alone decides.
            if (this.PeopleId.HasValue || other.PeopleId.HasValue)
            {
                return (this.PeopleId == other.PeopleId);
            }
            else
            {
                return (this.RALVIDORResourceId == other.RALVIDORResourceId);
            }
        }

        /// <summary>
        /// Uses the same null rules as the other entity operators. ResourceComparer below casts to
        /// ResourceBase so that its null checks go through this operator.
        /// </summary>
        public static bool operator ==(ResourceBase left, ResourceBase right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (((object)left == null))
                return false;
            return left.Equals(right);
        }

        public static bool operator !=(ResourceBase left, ResourceBase right)
        {
            if (ReferenceEquals(left, right))
                return false;
            if (((object)left == null))
                return true;
            return !left.Equals(right);
        }
    }

    /// <summary>
    /// Only ResourceAssignments is created in the constructor. All three navigation setters are
    /// private, so code outside the class cannot replace these references.
    /// </summary>
    public class ResourceAzure : ResourceBase
    {
        public ResourceAzure()
        {
            ResourceAssignments = new List<ResourceAssignmentAzure>();
        }
        public virtual ICollection<ResourceAssignmentAzure> ResourceAssignments { get; private set; }
        public virtual ResourceAzure ParentResource { get; private set; }
        public virtual ICollection<ResourceAzure> ChildResources { get; private set; }
    }

    /// <summary>
    /// Like ResourceBase.Equals, this comparer uses PeopleId when either side has one. Only when
    /// neither has one does it fall back to RALVIDORResourceId.
    /// </summary>
    public class ResourceComparer : IEqualityComparer<ResourceAzure>
    {
        /// <summary>
        /// Returns false when either argument is null, including when both are. This differs from
        /// the ResourceBase operator ==, where two nulls are equal.
        /// </summary>
        public bool Equals(ResourceAzure b1, ResourceAzure b2)
        {
            // The casts make == resolve to ResourceBase's operator. For a null operand,
            // ReferenceEquals(null, null) answers true; for a non-null one, Equals(null) answers
            // false.
            if ((ResourceBase)b1 == null || (ResourceBase)b2 == null)
                return false;
            if (b1.PeopleId != null || b2.PeopleId != null)
            {
                // For example, PeopleId 7 against 7 is true whatever the resource ids are, and 7
                // against null is false.
                return b1.PeopleId == b2.PeopleId;
            }
            else
            {
                return b1.RALVIDORResourceId == b2.RALVIDORResourceId;
            }
        }

        /// <summary>
        /// bx is read directly, so a null argument throws NullReferenceException. Objects that
        /// Equals treats as equal always get equal hashes, because both methods use the
        /// PeopleId-first rule.
        /// </summary>
        public int GetHashCode(ResourceAzure bx)
        {
            if (bx.PeopleId.HasValue)
            {
                return bx.PeopleId.GetHashCode();
            }
            else
            {
                return bx.RALVIDORResourceId.GetHashCode();
            }
        }
    }

    #endregion Resource

    #endregion Resource
}
