/*
 * Config keys for the season years used by web, sync and ITDB sync, plus maximum years.
 */
namespace RALVIDOR.Base.Enums
{
	public enum SystemConfigKeyAzure
	{
		Unknown = 0,
		CurrentSeasonYearWeb = 1,
		CurrentSeasonYearSync = 2,
		CurrentSeasonYearITDBSync = 3,
		AltSeasonYearITDBSync = 4,
		MaxSeasonYearWeb = 5,
		HistoricalDbMaxSeasonYear = 6
	}
}
