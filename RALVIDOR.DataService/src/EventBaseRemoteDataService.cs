/*
 * Forwards event-base queries to a remote web server. Each supported member passes this instance,
 * its own call name and its arguments to RemoteDataServiceImp<T>.get, with multiple arguments
 * joined into one slash-separated string. The base class holds the proxy URI and logger, and the
 * API_PREFIX override supplies the audience path. Array results are copied into new lists before
 * they are returned. The remaining interface members throw NotSupportedException at once, so code
 * holding an IEventBaseDataService must know whether it has this implementation before calling
 * them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Common.Contract.Models;
using RALVIDOR.DataModel.TablesV1;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.DataService;

/// <summary>
/// Implements IEventBaseDataService on top of RemoteDataService and keeps no state of its own, so
/// every call depends only on what the base was given at construction.
/// </summary>
public class EventBaseRemoteDataService : RemoteDataService, IEventBaseDataService
{
    /// <summary>
    /// Both arguments go unchanged to the base constructor; nothing else is set up here.
    /// </summary>
    public EventBaseRemoteDataService(Uri proxyUriParam, ILogger<EventBaseRemoteDataService> loggerParam) : base(proxyUriParam, loggerParam)
    {
    }
    /// <summary>
    /// The web server repeats the event base routes under every API but settings and systembase;
    /// the plain event base service (registered on its own in the web server) uses the audience one.
    /// </summary>
    protected override string API_PREFIX => "api/v1.0/audience";
    /// <summary>
    /// Unlike the other members, the name passed here is read by reflection from the executing
    /// getter on each access rather than fixed with nameof.
    /// </summary>
    public bool CurrentlyActiveEventDbExists => RemoteDataServiceImp<bool>.get(this, MethodBase.GetCurrentMethod().Name);
    /// <summary>
    /// Enum arguments are interpolated as their member names, so the call carries the level's name
    /// rather than its numeric value.
    /// </summary>
    public LevelStatus GetTournamentLevelStatus(TournamentLevel levelParam) => RemoteDataServiceImp<LevelStatus>.get(this, nameof(GetTournamentLevelStatus), $"{levelParam}");
    public LevelStatus GetPlayoffSublevelStatus(PlayoffSublevel levelParam) => RemoteDataServiceImp<LevelStatus>.get(this, nameof(GetPlayoffSublevelStatus), $"{levelParam}");
    public PlayoffSublevel GetPlayoffCurrentSublevel() => RemoteDataServiceImp<PlayoffSublevel>.get(this, nameof(GetPlayoffCurrentSublevel));
    public bool TournamentLevelHasPlayableSchedule(TournamentLevel tourneyLevel) => RemoteDataServiceImp<bool>.get(this, nameof(TournamentLevelHasPlayableSchedule), $"{tourneyLevel}");
    public int CountOfMatchesPlayed(TournamentLevel levelParam) => RemoteDataServiceImp<int>.get(this, nameof(CountOfMatchesPlayed), $"{levelParam}");
    public int CountOfRankingsRecords(TournamentLevel levelParam) => RemoteDataServiceImp<int>.get(this, nameof(CountOfRankingsRecords), $"{levelParam}");
    /// <summary>
    /// The three-part result comes back whole from get, and its items are not checked or adjusted
    /// here.
    /// </summary>
    public Tuple<TournamentLevel, int, int> GetCurrentMatchAndPlayNumber(FieldTypes fieldTypeParam) => RemoteDataServiceImp<Tuple<TournamentLevel, int, int>>.get(this, nameof(GetCurrentMatchAndPlayNumber), $"{fieldTypeParam}");
    /// <summary>
    /// The fetched array is copied into a fresh List, so a null array from get makes the List
    /// constructor throw ArgumentNullException.
    /// </summary>
    public List<int> GetAllTeamNumbers() => new(RemoteDataServiceImp<int[]>.get(this, nameof(GetAllTeamNumbers)));
    /// <summary>
    /// The two flags are joined by a slash in parameter order: active-only first, then
    /// on-alliance-only. For example, true and false become "True/False".
    /// </summary>
    public List<EventParticipant> GetAllTeamsFromEventAsParticipantType(bool isActiveOnly, bool isOnAllianceOnly) => new(RemoteDataServiceImp<List<EventParticipant>>.get(this, nameof(GetAllTeamsFromEventAsParticipantType), $"{isActiveOnly}/{isOnAllianceOnly}"));
    public List<AllianceSelectionEventWizard> GetAllAlliances() => new(RemoteDataServiceImp<AllianceSelectionEventWizard[]>.get(this, nameof(GetAllAlliances)));
    /// <summary>
    /// The Guid is interpolated in its default hyphenated form.
    /// </summary>
    public List<RankModel> GetRankings(Guid eventIdParam) => new(RemoteDataServiceImp<RankModel[]>.get(this, nameof(GetRankings), $"{eventIdParam}"));
    public Guid GetOrMakeRALVIDORScheduleParameterId(TournamentLevel tourneyLevel) => RemoteDataServiceImp<Guid>.get(this, nameof(GetOrMakeRALVIDORScheduleParameterId), $"{tourneyLevel}");
    // The calls below have no route on the web server: only the local service serves them.
    public Dictionary<Guid, string> TestMatchDictionary() => throw new NotSupportedException();
    public Dictionary<Guid, string> CurrentLevelDictionary(TournamentLevel tourneyLevelParam) => throw new NotSupportedException();
    public void ReplaceMatchResults(Guid originRALVIDORMatchId, Guid destinationRALVIDORScheduleDetailId) => throw new NotSupportedException();
    public List<ScheduleViewEventWizard> ViewSchedule(TournamentLevel tourneyLevel) => throw new NotSupportedException();
    public bool VerifyAllCompetingTeamsHaveWpaKeys() => throw new NotSupportedException();
    public List<WPAKeyExport> GetAllWPAKeys() => throw new NotSupportedException();
    public Dictionary<int, int> TeamPlaysToMatchNumbers(Guid RALVIDOREventIdParam, TournamentLevel tourneyLevelParam) => throw new NotSupportedException();
    /// <summary>
    /// Because the body throws before returning, countsAtPoint is never assigned for the caller,
    /// and neither overload serves play counts from this class.
    /// </summary>
    public Dictionary<int, int> TeamPlaysToMatchNumbers(Guid RALVIDOREventIdParam, TournamentLevel tourneyLevelParam, out Dictionary<int, int> countsAtPoint, int? throughMatchNumber) => throw new NotSupportedException();
    public List<AwardEligibilityAwardAssignmentModel> GetAwardEligibility_HistoricalAssignments() => throw new NotSupportedException();
    public List<AwardEligibilityTeamModel> GetAwardEligibility_AllTeams(Guid RALVIDOREventId) => throw new NotSupportedException();
    public void ResetEventParticipation() => throw new NotSupportedException();
    public void ClearScheduleParameterDaysBreaksCycles(Guid RALVIDORScheduleParameterId) => throw new NotSupportedException();
    public void ClearScheduleParameterDaysBreaksCycles(TournamentLevel tourneyLevel) => throw new NotSupportedException();
    public void ClearMatchData(TournamentLevel tourneyLevel) => throw new NotSupportedException();
    public void ClearMatchData(TournamentLevel tourneyLevel, int matchNumber) => throw new NotSupportedException();
    public void ClearScheduleData(TournamentLevel tourneyLevel, bool stationsOnly) => throw new NotSupportedException();
    public void ClearAlliances() => throw new NotSupportedException();
    public void ClearAwardAssignments() => throw new NotSupportedException();
    public void ClearAllRankings() => throw new NotSupportedException();
    public void ClearWPAKeys() => throw new NotSupportedException();
    public void ClearCards() => throw new NotSupportedException();
    public void PurgeEventData() => throw new NotSupportedException();
    /// <summary>
    /// Backup requests are refused the same way as the clear and purge calls above, whatever path
    /// or timeout is given.
    /// </summary>
    public void IncrementalBackupEvent(string path, int timeout) => throw new NotSupportedException();
    public void FullBackupEvent(string path, int timeout) => throw new NotSupportedException();
}
