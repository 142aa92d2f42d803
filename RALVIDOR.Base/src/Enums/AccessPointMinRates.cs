/*
 * Minimum rate choices of 6, 12 or 18 Mbps; Unknown is zero.
 */
namespace RALVIDOR.Base.Enums
{
	public enum AccessPointMinRates
	{
		Unknown = 0,
		Rate_6Mbps = 1,
		Rate_12Mbps = 2,
		Rate_18Mbps = 3
	}
}
