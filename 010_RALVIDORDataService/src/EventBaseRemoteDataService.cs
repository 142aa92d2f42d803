using System;
using System.Collections.Generic;
using System.Reflection;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.DataModel.TablesV1;
using Microsoft.Extensions.Logging;

namespace RALVIDOR.DataService;

public abstract class EventBaseRemoteDataService : RemoteDataService, IEventBaseDataService
{
    public EventBaseRemoteDataService(Uri proxyUriParam, ILogger<EventBaseRemoteDataService> loggerParam) : base(proxyUriParam, loggerParam)
    {
    }
    /// <summary>
    /// Inside a property getter, GetCurrentMethod reports the accessor's name, so the remote
    /// operation is requested as "get_CurrentlyActiveEventDbExists" rather than under the bare
    /// property name.
    /// </summary>
    public bool CurrentlyActiveEventDbExists => RemoteDataServiceImp<bool>.get(this, MethodBase.GetCurrentMethod().Name);
    /// <summary>
    /// Enum arguments are sent as their names through string interpolation, so renaming an enum
    /// member changes what the server receives.
    /// </summary>
    public LevelStatus GetTournamentLevelStatus(TournamentLevel levelParam) => RemoteDataServiceImp<LevelStatus>.get(this, nameof(GetTournamentLevelStatus), $"{levelParam}");
    public LevelStatus GetPlayoffSublevelStatus(PlayoffSublevel levelParam) => RemoteDataServiceImp<LevelStatus>.get(this, nameof(GetPlayoffSublevelStatus), $"{levelParam}");
    public PlayoffSublevel GetPlayoffCurrentSublevel() => RemoteDataServiceImp<PlayoffSublevel>.get(this, nameof(GetPlayoffCurrentSublevel));
    public bool TournamentLevelHasPlayableSchedule(TournamentLevel tourneyLevel) => RemoteDataServiceImp<bool>.get(this, nameof(TournamentLevelHasPlayableSchedule), $"{tourneyLevel}");
    public int CountOfMatchesPlayed(TournamentLevel levelParam) => RemoteDataServiceImp<int>.get(this, nameof(CountOfMatchesPlayed), $"{levelParam}");
    public int CountOfRankingsRecords(TournamentLevel levelParam) => RemoteDataServiceImp<int>.get(this, nameof(CountOfRankingsRecords), $"{levelParam}");
    /// <summary>
    /// The tuple carries the level first, then the two numbers in the order the server returns
    /// them.
    /// </summary>
    public Tuple<TournamentLevel, int, int> GetCurrentMatchAndPlayNumber(FieldTypes fieldTypeParam) => RemoteDataServiceImp<Tuple<TournamentLevel, int, int>>.get(this, nameof(GetCurrentMatchAndPlayNumber), $"{fieldTypeParam}");
    /// <summary>
    /// The returned array is copied into a new list; a null result makes the List constructor throw
    /// ArgumentNullException.
    /// </summary>
    public List<int> GetAllTeamNumbers() => new(RemoteDataServiceImp<int[]>.get(this, nameof(GetAllTeamNumbers)));
    public List<EventParticipant> GetAllTeamsFromEventAsParticipantType(bool isActiveOnly, bool isOnAllianceOnly) => new(RemoteDataServiceImp<List<EventParticipant>>.get(this, nameof(GetAllTeamsFromEventAsParticipantType)));
    public List<AllianceSelectionEventWizard> GetAllAlliances() => new(RemoteDataServiceImp<AllianceSelectionEventWizard[]>.get(this, nameof(GetAllAlliances)));
    /// <summary>
    /// The event id is sent in Guid's default hyphenated format.
    /// </summary>
    public List<RankModel> GetRankings(Guid eventIdParam) => new(RemoteDataServiceImp<RankModel[]>.get(this, nameof(GetRankings), $"{eventIdParam}"));
    public Guid GetOrMakeRALVIDORScheduleParameterId(TournamentLevel tourneyLevel) => RemoteDataServiceImp<Guid>.get(this, nameof(GetOrMakeRALVIDORScheduleParameterId), $"{tourneyLevel}");
}
