/*
 * Kinds of data a sync notification can refer to, from awards to schedules.
 */
namespace RALVIDOR.Base.Enums
{
	public enum SyncServiceNotificationTypes
	{
		Award = 0, MatchResult = 1, TeamRanking = 2, Alliance = 3, Schedule = 4
	}
}
