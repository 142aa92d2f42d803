/*
 * Resource kinds: people prefixed Ppl_, plus routes, equipment and laptops; Default is 0.
 */
namespace RALVIDOR.Base.Enums
{
	public enum ResourceTypes
	{
		Default = 0,
		Ppl_Volunteer = 1,
		Ppl_RALVIDORStaff = 2,
		Ppl_MechStaff = 3,
		Ppl_CSAStaff = 4,
		TruckRoute = 5,
		Scorpion33 = 6,
		Laptop_FTA = 7,
		Laptop_Audience = 8,
		WebcastUnit = 9
	}
}
