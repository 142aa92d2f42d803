/*
 * Sync direction: Download is 0 and Upload is 1.
 */
namespace RALVIDOR.Base.Enums
{
	public enum SyncServiceInfoTypes
	{
		Download = 0, Upload = 1
	}
}
