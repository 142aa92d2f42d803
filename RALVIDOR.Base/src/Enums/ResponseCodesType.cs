/*
 * API response codes for missing or malformed parameters, bad season, event, match or version,
 * authorization, serialization and expiry.
 */
namespace RALVIDOR.Base.Enums
{
	public enum ResponseCodesType
	{
		ParameterMissing = 0,
		BadParameterFormat = 1,
		BadSeason = 2,
		BadEvent = 3,
		BadMatch = 4,
		BadApiVersion = 5,
		NoUpdate = 6,
		NotAuthorized = 7,
		SerializationError = 8,
		ExpiredRequest = 9,
		UnknownRequest = 10,
		NoResponseContent = 11,
		OtherError = 12
	}
}
