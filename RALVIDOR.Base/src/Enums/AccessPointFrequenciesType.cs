/*
 * Names three width settings numbered from 1, so the default 0 matches none.
 */
namespace RALVIDOR.Base.Enums
{
    public enum AccessPointFrequenciesType
    {
        Freq_20 = 1,
        Freq_40_Above = 2,
        Freq_40_Below = 3
    }
}
