using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// StringEnumConverter writes member names such as Route01_Truck1, not numbers, so renaming a
    /// route changes its JSON form.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum TruckRoutes
    {
        /// <summary>
        /// Route numbers in member names are not enum values. Values run 0 to 40 with no gaps.
        /// </summary>
        [Description("Truck 1 (Regional)")]
        Route01_Truck1 = 0,
        [Description("Truck 2 (Regional)")]
        Route02_Truck2 = 1,
        [Description("Truck 3 (Regional)")]
        Route03_Truck3 = 2,
        [Description("Truck 4 (Regional)")]
        Route04_Truck4 = 3,
        [Description("Truck 5 (Regional)")]
        Route05_Truck5 = 4,
        [Description("Truck 6 (Regional)")]
        Route06_Truck6 = 5,
        [Description("Truck 7 (Regional)")]
        Route07_Truck7 = 6,
        [Description("Truck 8 (Regional)")]
        Route08_Truck8 = 7,
        [Description("Truck 9 (Regional)")]
        Route09_Truck9 = 8,
        [Description("Truck 10 (Regional)")]
        Route10_Truck10 = 9,
        [Description("Truck 11 (Regional)")]
        Route11_Truck11 = 10,
        [Description("Truck 12 (Regional)")]
        Route12_Truck12 = 11,
        [Description("Truck 13 (Regional)")]
        Route13_Truck13 = 12,
        [Description("Truck 14 (Regional)")]
        Route14_Truck14 = 13,

        /// <summary>
        /// Name numbering jumps to 20 here while values carry on at 14; for example,
        /// Route20_Australia is 14.
        /// </summary>
        [Description("Australia (INTL)")]
        Route20_Australia = 14,
        [Description("China (INTL)")]
        Route21_China = 15,
        [Description("Turkey (INTL)")]
        Route22_Turkey = 16,
        [Description("Taiwan (INTL)")]
        Route23_Taiwan = 17,
        [Description("Hawaii (Regional)")]
        Route24_Hawaii = 18,

        [Description("CHS 1 - Chesapeake")]
        Route25_CHS1 = 19,
        [Description("CHS 2 - Chesapeake")]
        Route26_CHS2 = 20,

        [Description("FIM 1 - Michigan")]
        Route30_FIM1 = 21,
        [Description("FIM 2 - Michigan")]
        Route31_FIM2 = 22,
        [Description("FIM 3 - Michigan")]
        Route32_FIM3 = 23,
        [Description("FIM 4 - Michigan")]
        Route33_FIM4 = 24,
        [Description("FIM 5 - Michigan")]
        Route34_FIM5 = 25,

        [Description("FIT 1 - Texas")]
        Route40_FIT1 = 26,
        [Description("FIT 2 - Texas")]
        Route41_FIT2 = 27,
        [Description("FIT 3 - Texas")]
        Route42_FIT3 = 28,

        [Description("GA 1 - PCH - Peachtree")]
        Route45_GA1 = 29,

        [Description("IN 1 - Indiana")]
        Route50_IN1 = 30,

        [Description("ISR - Israel (INTL)")]
        Route55_ISR1 = 31,

        [Description("MAR 1 - Mid-Atlantic")]
        Route60_MAR1 = 32,
        [Description("MAR 2 - Mid-Atlantic")]
        Route61_MAR2 = 33,

        [Description("NC 1 - North Carolina")]
        Route65_NC1 = 34,

        [Description("NE 1 - New England")]
        Route70_NE1 = 35,
        [Description("NE 2 - New England")]
        Route71_NE2 = 36,

        [Description("ONT 1 - Ontario (INTL)")]
        Route75_ONT1 = 37,
        [Description("ONT 2 - Ontario (INTL)")]
        Route76_ONT2 = 38,

        [Description("PNW 1 - Pacific Northwest")]
        Route80_PNW1 = 39,
        /// <summary>
        /// Add new routes at 41 or above so existing values stay put.
        /// </summary>
        [Description("PNW 2 - Pacific Northwest")]
        Route81_PNW2 = 40
    }
}
