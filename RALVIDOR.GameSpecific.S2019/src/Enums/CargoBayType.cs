/*
 * Cargo ship bays 1–8 map to zero-based values 0–7, so BayN equals N−1.
 */
namespace RALVIDOR.GameSpecific.S2019.Enums
{
    public enum CargoBayType : int
    {
        Bay1 = 0,
        Bay2 = 1,
        Bay3 = 2,
        Bay4 = 3,
        Bay5 = 4,
        Bay6 = 5,
        Bay7 = 6,
        Bay8 = 7
    }
}
