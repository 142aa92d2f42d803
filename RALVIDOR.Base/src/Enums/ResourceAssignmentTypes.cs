/*
 * Roles a resource can be assigned to; Unknown, at 0, is the default.
 */
namespace RALVIDOR.Base.Enums
{
	public enum ResourceAssignmentTypes
	{
		Unknown = 0,
		RALVIDORSupport = 1,
		MechSupport = 2,
		CSASupport = 3,
		FTA = 4,
		HeadRef = 5,
		Scorekeeper = 6,
		LRI = 7,
		Asset = 8
	}
}
