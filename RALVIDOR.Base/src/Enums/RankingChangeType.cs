/*
 * Direction of a ranking move, signed so that Down is -1 and Up is 1.
 */
namespace RALVIDOR.Base.Enums
{
	public enum RankingChangeType
	{
		Down = -1, NoChange = 0, Up = 1
	}
}
