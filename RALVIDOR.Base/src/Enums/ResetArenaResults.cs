/*
 * Arena reset states; Unknown is 0, and two error kinds split infrastructure failures from
 * game-specific ones.
 */
namespace RALVIDOR.Base.Enums
{
	public enum ResetArenaResults
	{
		Unknown = 0, InProcess = 1, Success = 2, InfrastructureError = 3, GameSpecificError = 4
	}
}
