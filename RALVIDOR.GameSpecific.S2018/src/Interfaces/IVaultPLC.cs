/*
 * Holds total cubes, played and fault for Boost, Force and Levitate, with played cube counts for
 * Boost and Force only.
 */
namespace RALVIDOR.GameSpecific.S2018.Interfaces {
    public interface IVaultPLC {
        int Boost_TotalCubes { get; set; }

        bool Boost_Played { get; set; }

        int Boost_PlayedCubes { get; set; }

        bool Boost_Fault { get; set; }

        int Force_TotalCubes { get; set; }

        bool Force_Played { get; set; }

        int Force_PlayedCubes { get; set; }

        bool Force_Fault { get; set; }

        int Levitate_TotalCubes { get; set; }

        bool Levitate_Played { get; set; }

        bool Levitate_Fault { get; set; }
    }
}
