/*
 * Alliance selection format: three-team alliances with backups, or four-team alliances.
 */
namespace RALVIDOR.Base.Enums
{
	public enum AllianceSelectionType
	{
		ThreeTeamWithBackups = 0,
		FourTeam = 1
	}
}
