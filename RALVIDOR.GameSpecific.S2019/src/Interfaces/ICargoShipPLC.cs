/*
 * Cargo ship bay states on the PLC. All eight bays hold a BayScoringType, while pre-match values
 * exist only for bays 1–3 and 6–8, matching the CargoShip_PreMatch flags and the preMatchBay
 * fields of the alliance score model.
 */
using System.ServiceModel;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2019.Enums;

namespace RALVIDOR.GameSpecific.S2019.Interfaces
{
    public interface ICargoShipPLC
    {
        BayScoringType Bay1 { get; set; }
        BayScoringType Bay2 { get; set; }
        BayScoringType Bay3 { get; set; }
        BayScoringType Bay4 { get; set; }
        BayScoringType Bay5 { get; set; }
        BayScoringType Bay6 { get; set; }
        BayScoringType Bay7 { get; set; }
        BayScoringType Bay8 { get; set; }

        BayPreMatchType PreMatch_Bay1 { get; set; }
        BayPreMatchType PreMatch_Bay2 { get; set; }
        BayPreMatchType PreMatch_Bay3 { get; set; }
        BayPreMatchType PreMatch_Bay6 { get; set; }
        BayPreMatchType PreMatch_Bay7 { get; set; }
        BayPreMatchType PreMatch_Bay8 { get; set; }
    }
}
