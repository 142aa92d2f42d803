/*
 * Match query scopes, from all matches down to one match at one level.
 */
namespace RALVIDOR.Base.ApiResources
{
	public enum QueryTypes
	{
		AllMatches = 0,
		AllMatchesOneTeam = 1,
		AllMatchesOneTeamOneLevel = 2,
		AllMatchesOneLevel = 3,
		OneMatchOneLevel = 4
	}
}
