/*
 * One rocket's PLC state: six bay positions, named as in RocketBayType, each holding a
 * BayScoringType, plus a Complete flag.
 */
using System;
using System.ServiceModel;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2019.Enums;

namespace RALVIDOR.GameSpecific.S2019.Interfaces
{
    public interface IRocketPLC
    {
        BayScoringType TopLeft { get; set; }
        BayScoringType TopRight { get; set; }
        BayScoringType MidLeft { get; set; }
        BayScoringType MidRight { get; set; }
        BayScoringType LowLeft { get; set; }
        BayScoringType LowRight { get; set; }
        Boolean Complete { get; set; }
    }
}
