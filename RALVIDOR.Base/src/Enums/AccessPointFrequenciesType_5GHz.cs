namespace RALVIDOR.Base.Enums
{
	/// <summary>
	/// Channel width: 20 MHz, 40 MHz with the secondary channel above or below, or 80 MHz. Zero
	/// matches no member.
	/// </summary>
	public enum AccessPointFrequenciesType_5GHz
	{
		Freq_20 = 1,

		Freq_40_Above = 2,

		Freq_40_Below = 3,

		Freq_80 = 4
	}
}
