/*
 * Selectable sync scopes: All, grouped runs such as Base or Nightly, and single data areas such as
 * Teams or Awards.
 */
namespace RALVIDOR.Base.Enums
{
	public enum ITDbSyncTypes
	{
		All = 0,
		Base = 1,
		Nightly = 2,
		Awards = 3,
		Registrations = 4,
		Teams = 5,
		Regions = 6,
		Events = 7,
		Seasons = 8,
		CMPQuals = 9,
		KeyVolunteers = 10,
		GameSpecific = 11
	}
}
