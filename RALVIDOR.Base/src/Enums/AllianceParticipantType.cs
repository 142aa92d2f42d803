/*
 * A team's alliance role: none, captain, one of three pick rounds, or backup.
 */
namespace RALVIDOR.Base.Enums
{
	public enum AllianceParticipantType
	{
		None = 0,
		Captain = 1,
		Round1 = 2,
		Round2 = 3,
		Round3 = 4,
		Backup = 5
	}
}
