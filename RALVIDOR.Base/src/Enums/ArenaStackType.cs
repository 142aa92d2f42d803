/*
 * Off is zero, and Red through All follow as one to five.
 */
namespace RALVIDOR.Base.Enums
{
	public enum ArenaStackType
	{
		Off = 0
		, Red
		, Blue
		, Amber
		, Green
		, All
	}
}
