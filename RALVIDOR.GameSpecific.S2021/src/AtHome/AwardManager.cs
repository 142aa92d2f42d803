/*
 * Keeps a fixed table of award groups and offers lookups into it, plus two helpers for raw
 * imported data. Each group has a group enum, a display name, four award quotas and a list of area
 * values. The static constructor fills the private regions list once, before any member is used.
 * The GetGroupInfo overloads then pick one entry by group enum, by an area it covers (optionally
 * narrowed by district mode), or by a short text code they turn into the enum.
 * AwardRegionFromGeography turns free-text country, state/province and city into an area value for
 * the area-based lookups, and GetAwardWinnerFromFields checks one raw award row against the
 * team-number limits kept in two public static fields.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;
using static RALVIDOR.GameSpecific.S2021.AtHome.Enums.AwardRegionsCountryTypes;
using RALVIDOR.GameSpecific.S2021.AtHome.Models.AwardAssignment;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.GameSpecific.S2021.AtHome
{
    /// <summary>
    /// Callers see no state except the two public limit fields. Every lookup reads the same private
    /// list, and nothing in this class changes that list once the static constructor has finished.
    /// </summary>
    public static class AwardManager
    {
        /// <summary>
        /// The runtime runs this once, before the first use of any static member, and never runs it
        /// on two threads at once. Static field initializers run before this body, so regions is
        /// already an empty list here even though it is declared further down. The constructor
        /// appends 44 entries in this order: 22 regional groups, then 11 districts marked DE, then
        /// 11 marked DCMP that repeat the DE districts' area lists. No lookup depends on this
        /// order, because each one uses Single, which throws when a match is ambiguous instead of
        /// taking the first hit.
        /// </summary>
        static AwardManager()
        {
            // Each entry pairs a Region enum with a display name, four quotas (ChairmansQty,
            // DeansListQty, WoodieFlowersQty, VolunteerYearQty) and the areas it covers. Regional
            // entries like this one leave DistrictMode at its default. Brazil, Colombia, the
            // Dominican Republic and Panama all resolve to this entry, and the text code "CSA"
            // reaches it through GetGroupInfo(string).
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.CSA,
                RegionName = "Caribbean + South American Region",
                ChairmansQty = 1,
                DeansListQty = 2,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Brazil, AwardRegionIncludesTypes.Colombia, AwardRegionIncludesTypes.DominicanRepublic,  AwardRegionIncludesTypes.Panama
                }
            });

            // Fourteen countries share this one entry, so ChairmansQty 1 and DeansListQty 2 apply
            // to the whole group, not to each country. AwardRegionFromGeography maps each of these
            // country names to its own area value, and any of those values leads back here through
            // the area lookups.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.CAE,
                RegionName = "Central Asia, Africa, and Europe Region",
                ChairmansQty = 1,
                DeansListQty = 2,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Afghanistan,  AwardRegionIncludesTypes.Croatia, AwardRegionIncludesTypes.Germany, AwardRegionIncludesTypes.France,
                    AwardRegionIncludesTypes.India, AwardRegionIncludesTypes.Kazakhstan, AwardRegionIncludesTypes.Libya, AwardRegionIncludesTypes.Lesotho,
                    AwardRegionIncludesTypes.Netherlands, AwardRegionIncludesTypes.Norway, AwardRegionIncludesTypes.Poland, AwardRegionIncludesTypes.SouthAfrica,
                    AwardRegionIncludesTypes.Ukraine, AwardRegionIncludesTypes.UnitedKingdom
                }
            });

            // Only the country name "CHINA" maps to this entry. "CHINESE TAIPEI" is a separate
            // area value and resolves to the Pacific entry instead.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.CHI,
                RegionName = "China Region",
                ChairmansQty = 2,
                DeansListQty = 4,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 2,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.China
                }
            });

            // Reached from country "USA" with state "FLORIDA". For single-state entries the city
            // does not affect the result, but AwardRegionFromGeography still returns Unknown if
            // the city is empty.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.FLO,
                RegionName = "Florida Region",
                ChairmansQty = 3,
                DeansListQty = 6,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 3,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Florida
                }
            });

            // This entry and the three California entries below are chosen by city.
            // AwardRegionFromGeography picks one of four California area values from the
            // upper-cased city name. A California city missing from all four of its lists yields
            // Unknown, and no entry contains Unknown.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.GCV,
                RegionName = "California: Greater Central Valley Region",
                ChairmansQty = 2,
                DeansListQty = 4,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.California_CentralValley
                }
            });

            // ChairmansQty 4 and DeansListQty 8 cover every city in the Los Angeles list of
            // AwardRegionFromGeography, such as "BAKERSFIELD" and "SANTA BARBARA" as well as "LOS
            // ANGELES". Only that list decides who belongs here.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.GLA,
                RegionName = "California: Greater Los Angeles Region",
                ChairmansQty = 4,
                DeansListQty = 8,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 2,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.California_LosAngeles
                }
            });

            // Matched by the seventeen cities in the San Diego list. For example ("usa",
            // "california", " chula vista ") normalizes to CHULA VISTA, becomes
            // California_SanDiego, and reaches this entry through the area lookup or the code
            // "GSD".
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.GSD,
                RegionName = "California: Greater San Diego Region",
                ChairmansQty = 2,
                DeansListQty = 4,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.California_SanDiego
                }
            });

            // Matched by the Bay Area city list. For example "san jose" is upper-cased to SAN
            // JOSE, returned as California_BayArea, and found here.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.GSF,
                RegionName = "California: Greater San Francisco Bay Region",
                ChairmansQty = 3,
                DeansListQty = 6,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 3,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.California_BayArea
                }
            });

            // Single-state entry for "ILLINOIS". Nothing in this class reads its quotas (2, 4, 1,
            // 2); callers read them from the object that GetGroupInfo returns.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.ILL,
                RegionName = "Illinois Region",
                ChairmansQty = 2,
                DeansListQty = 4,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 2,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Illinois
                }
            });

            // Mexico is handled in the branch for countries other than the USA and Canada, where
            // only the country name decides the result. State and city must still be non-empty, or
            // the empty-input check returns Unknown first.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.MEX,
                RegionName = "Mexico Region",
                ChairmansQty = 3,
                DeansListQty = 6,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 3,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Mexico
                }
            });

            // Three states share this entry. Each of "IOWA", "NEBRASKA" and "OKLAHOMA" maps to its
            // own area value, and the area lookups join them here.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.MPL,
                RegionName = "Midwestern Plains Region",
                ChairmansQty = 2,
                DeansListQty = 4,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 2,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Iowa, AwardRegionIncludesTypes.Nebraska, AwardRegionIncludesTypes.Oklahoma
                }
            });

            // "KANSAS" and "MISSOURI" each map to their own area value, and both resolve to this
            // entry.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.MOK,
                RegionName = "MoKan Region",
                ChairmansQty = 3,
                DeansListQty = 6,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 3,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Kansas, AwardRegionIncludesTypes.Missouri
                }
            });

            // Covers New York and Canada_Quebec. AwardRegionFromGeography assigns Canada_Quebec to
            // New Brunswick, Newfoundland, Nova Scotia, Prince Edward Island and Nunavut as well
            // as Quebec, so all of those provinces end up in this entry.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.NYQ,
                RegionName = "New York + Quebec Region",
                ChairmansQty = 4,
                DeansListQty = 8,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 4,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.NewYork, AwardRegionIncludesTypes.Canada_Quebec
                }
            });

            // Mixes one US state with seven countries. Hawaii is reached through country "USA" and
            // state "HAWAII", the others through the country branch. The lookups only compare area
            // values, so it does not matter which branch produced them.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.PAC,
                RegionName = "Pacific Region",
                ChairmansQty = 3,
                DeansListQty = 6,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 3,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Australia, AwardRegionIncludesTypes.ChineseTaipei, AwardRegionIncludesTypes.Hawaii, 
                    AwardRegionIncludesTypes.Indonesia, AwardRegionIncludesTypes.Japan, AwardRegionIncludesTypes.NewZealand,   
                    AwardRegionIncludesTypes.Singapore, AwardRegionIncludesTypes.Vietnam
                }
            });

            // Canada_Other is what AwardRegionFromGeography returns for Alberta, British Columbia,
            // Manitoba, Saskatchewan, the Northwest Territories and Yukon. Teams in those
            // provinces land here together with five US states.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.RMT,
                RegionName = "Rocky Mountain Region",
                ChairmansQty = 4,
                DeansListQty = 8,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 3,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Colorado, AwardRegionIncludesTypes.Idaho, AwardRegionIncludesTypes.Montana, 
                    AwardRegionIncludesTypes.Utah, AwardRegionIncludesTypes.Canada_Other, AwardRegionIncludesTypes.Wyoming
                }
            });

            // Four state names map here: "ALABAMA", "ARKANSAS", "LOUISIANA" and "MISSISSIPPI".
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.SOE,
                RegionName = "Southeastern Region",
                ChairmansQty = 2,
                DeansListQty = 4,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 2,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Alabama, AwardRegionIncludesTypes.Arkansas, 
                    AwardRegionIncludesTypes.Louisiana, AwardRegionIncludesTypes.Mississippi
                }
            });

            // Reached from "KENTUCKY", "SOUTH CAROLINA" and "TENNESSEE".
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.SOA,
                RegionName = "Southern Appalachian Region",
                ChairmansQty = 2,
                DeansListQty = 4,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 2,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Kentucky, AwardRegionIncludesTypes.SouthCarolina, AwardRegionIncludesTypes.Tennessee
                }
            });

            // Reached from "ARIZONA" and "NEVADA".
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.SOW,
                RegionName = "Southwestern Region",
                ChairmansQty = 2,
                DeansListQty = 4,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 2,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Arizona, AwardRegionIncludesTypes.Nevada
                }
            });

            // Reached only from the country name "TURKEY". Its area value appears in no other
            // entry, so even the one-argument area lookup finds it.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.TUR,
                RegionName = "Turkish Region",
                ChairmansQty = 3,
                DeansListQty = 6,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 3,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Turkey
                }
            });

            // The regional entry with the largest quotas (6, 12, 1, 6), covering "MINNESOTA",
            // "NORTH DAKOTA" and "SOUTH DAKOTA".
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.UMD,
                RegionName = "Upper Midwest Region",
                ChairmansQty = 6,
                DeansListQty = 12,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 6,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Minnesota, AwardRegionIncludesTypes.NorthDakota, AwardRegionIncludesTypes.SouthDakota
                }
            });

            // Pennsylvania_West comes from the western city list under "PENNSYLVANIA" in
            // AwardRegionFromGeography. Cities in the eastern list go to FMA instead, and a city
            // in neither list yields Unknown.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.UOR,
                RegionName = "Upper Ohio River Region",
                ChairmansQty = 3,
                DeansListQty = 6,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 3,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Ohio, AwardRegionIncludesTypes.WestVirginia, AwardRegionIncludesTypes.Pennsylvania_West
                }
            });

            // Single-state entry for "WISCONSIN"; it shares the code-based lookup path with the
            // other regional entries.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.WIS,
                RegionName = "Wisconsin Region",
                ChairmansQty = 2,
                DeansListQty = 4,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Wisconsin
                }
            });

            // From here on every entry sets DistrictMode. These DE entries set WoodieFlowersQty
            // and VolunteerYearQty to 0, while each DCMP twin below sets both to 1.
            // DistrictOfColumbia, Maryland and Virginia appear both here and in CHS_DCMP, so an
            // area lookup needs a district mode to tell the two apart.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.CHS,
                DistrictMode = AwardDistrictModeTypes.DE,
                RegionName = "FIRST Chesapeake District",
                ChairmansQty = 6,
                DeansListQty = 12,
                WoodieFlowersQty = 0,
                VolunteerYearQty = 0,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.DistrictOfColumbia, AwardRegionIncludesTypes.Maryland, AwardRegionIncludesTypes.Virginia
                }
            });

            // Indiana is listed here and again in FIN_DCMP. The three-argument lookup returns this
            // entry when the mode is null or Unknown.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.FIN,
                DistrictMode = AwardDistrictModeTypes.DE,
                RegionName = "FIRST Indiana District",
                ChairmansQty = 4,
                DeansListQty = 8,
                WoodieFlowersQty = 0,
                VolunteerYearQty = 0,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Indiana
                }
            });

            // Israel is handled as a country by AwardRegionFromGeography, yet it lands in a
            // district entry. Like the US-based districts, it has a DCMP twin.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.ISR,
                DistrictMode = AwardDistrictModeTypes.DE,
                RegionName = "FIRST Israel District",
                ChairmansQty = 4,
                DeansListQty = 8,
                WoodieFlowersQty = 0,
                VolunteerYearQty = 0,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Israel
                }
            });

            // The largest quotas in the table, ChairmansQty 25 and DeansListQty 48. FIM_DCMP holds
            // separate, smaller numbers (7 and 12) for the same area.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.FIM,
                DistrictMode = AwardDistrictModeTypes.DE,
                RegionName = "FIRST in Michigan District",
                ChairmansQty = 25,
                DeansListQty = 48,
                WoodieFlowersQty = 0,
                VolunteerYearQty = 0,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Michigan
                }
            });

            // Two states, "NEW MEXICO" and "TEXAS", resolve here or to FIT_DCMP, depending on the
            // mode passed to the lookup.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.FIT,
                DistrictMode = AwardDistrictModeTypes.DE,
                RegionName = "FIRST in Texas District",
                ChairmansQty = 9,
                DeansListQty = 18,
                WoodieFlowersQty = 0,
                VolunteerYearQty = 0,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.NewMexico, AwardRegionIncludesTypes.Texas
                }
            });

            // Pennsylvania_East comes from the eastern city list under "PENNSYLVANIA". Together
            // with Delaware and New Jersey it forms this district and its DCMP twin.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.FMA,
                DistrictMode = AwardDistrictModeTypes.DE,
                RegionName = "FIRST Mid-Atlantic District",
                ChairmansQty = 7,
                DeansListQty = 14,
                WoodieFlowersQty = 0,
                VolunteerYearQty = 0,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Delaware, AwardRegionIncludesTypes.NewJersey, AwardRegionIncludesTypes.Pennsylvania_East
                }
            });

            // Single-state district for "NORTH CAROLINA"; FNC_DCMP repeats its area list.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.FNC,
                DistrictMode = AwardDistrictModeTypes.DE,
                RegionName = "FIRST North Carolina District",
                ChairmansQty = 4,
                DeansListQty = 8,
                WoodieFlowersQty = 0,
                VolunteerYearQty = 0,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.NorthCarolina
                }
            });

            // RegionName is written before DistrictMode here, which changes nothing, because
            // object initializer assignments are independent of each other. Six New England states
            // share this district.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.NEF,
                RegionName = "NE FIRST District",
                DistrictMode = AwardDistrictModeTypes.DE,
                ChairmansQty = 10,
                DeansListQty = 20,
                WoodieFlowersQty = 0,
                VolunteerYearQty = 0,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Connecticut, AwardRegionIncludesTypes.Maine, AwardRegionIncludesTypes.Massachusetts,
                    AwardRegionIncludesTypes.NewHampshire, AwardRegionIncludesTypes.RhodeIsland, AwardRegionIncludesTypes.Vermont
                }
            });

            // Canada_Ontario comes only from the province "ONTARIO". Reached by the code "ONT"
            // through the district overload.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.ONT,
                DistrictMode = AwardDistrictModeTypes.DE,
                RegionName = "Ontario District",
                ChairmansQty = 5,
                DeansListQty = 10,
                WoodieFlowersQty = 0,
                VolunteerYearQty = 0,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Canada_Ontario
                }
            });

            // Alaska, Oregon and Washington each map to their own area value and resolve here, or
            // to PNW_DCMP when the lookup asks for DCMP.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.PNW,
                DistrictMode = AwardDistrictModeTypes.DE,
                RegionName = "Pacific Northwest District",
                ChairmansQty = 7,
                DeansListQty = 14,
                WoodieFlowersQty = 0,
                VolunteerYearQty = 0,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Alaska, AwardRegionIncludesTypes.Oregon, AwardRegionIncludesTypes.Washington
                }
            });

            // Single-state district for "GEORGIA", with ChairmansQty 5 and DeansListQty 8.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.PCH,
                DistrictMode = AwardDistrictModeTypes.DE,
                RegionName = "Peachtree District",
                ChairmansQty = 5,
                DeansListQty = 8,
                WoodieFlowersQty = 0,
                VolunteerYearQty = 0,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Georgia
                }
            });


            // First DCMP entry. Each DCMP entry repeats the area list of the DE entry with the
            // same prefix, so one area matches two entries. It is reached with GetGroupInfo("CHS",
            // true), or with the three-argument area lookup and mode DCMP.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.CHS_DCMP,
                DistrictMode = AwardDistrictModeTypes.DCMP,
                RegionName = "DCMP: FIRST Chesapeake District",
                ChairmansQty = 2,
                DeansListQty = 3,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.DistrictOfColumbia, AwardRegionIncludesTypes.Maryland, AwardRegionIncludesTypes.Virginia
                }
            });

            // DCMP twin of FIN: same Indiana area, ChairmansQty 1 and DeansListQty 2, and 1 each
            // for the two quotas that are 0 in the DE entry.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.FIN_DCMP,
                DistrictMode = AwardDistrictModeTypes.DCMP,
                RegionName = "DCMP: FIRST Indiana District",
                ChairmansQty = 1,
                DeansListQty = 2,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Indiana
                }
            });

            // DCMP twin of ISR. GetGroupInfo("isr", true) upper-cases the code and returns this
            // entry.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.ISR_DCMP,
                DistrictMode = AwardDistrictModeTypes.DCMP,
                RegionName = "DCMP: FIRST Israel District",
                ChairmansQty = 1,
                DeansListQty = 2,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Israel
                }
            });

            // DCMP twin of FIM, with ChairmansQty 7 and DeansListQty 12, against 25 and 48 in the
            // DE entry.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.FIM_DCMP,
                DistrictMode = AwardDistrictModeTypes.DCMP,
                RegionName = "DCMP: FIRST in Michigan District",
                ChairmansQty = 7,
                DeansListQty = 12,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Michigan
                }
            });

            // DCMP twin of FIT, covering New Mexico and Texas, with ChairmansQty 3 and
            // DeansListQty 5.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.FIT_DCMP,
                DistrictMode = AwardDistrictModeTypes.DCMP,
                RegionName = "DCMP: FIRST in Texas District",
                ChairmansQty = 3,
                DeansListQty = 5,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.NewMexico, AwardRegionIncludesTypes.Texas
                }
            });

            // DCMP twin of FMA. Pennsylvania_East reaches this entry only when the lookup asks for
            // DCMP.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.FMA_DCMP,
                DistrictMode = AwardDistrictModeTypes.DCMP,
                RegionName = "DCMP: FIRST Mid-Atlantic District",
                ChairmansQty = 2,
                DeansListQty = 4,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Delaware, AwardRegionIncludesTypes.NewJersey, AwardRegionIncludesTypes.Pennsylvania_East
                }
            });

            // DCMP twin of FNC for North Carolina. The display name is stored exactly as written;
            // lookups never compare it.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.FNC_DCMP,
                DistrictMode = AwardDistrictModeTypes.DCMP,
                RegionName = "DCMP: FIRST North Carolina District ",
                ChairmansQty = 1,
                DeansListQty = 2,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.NorthCarolina
                }
            });

            // DCMP twin of NEF, with the same six-state list. RegionName is again written before
            // DistrictMode.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.NEF_DCMP,
                RegionName = "DCMP: NE FIRST District",
                DistrictMode = AwardDistrictModeTypes.DCMP,
                ChairmansQty = 3,
                DeansListQty = 5,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Connecticut, AwardRegionIncludesTypes.Maine, AwardRegionIncludesTypes.Massachusetts,
                    AwardRegionIncludesTypes.NewHampshire, AwardRegionIncludesTypes.RhodeIsland, AwardRegionIncludesTypes.Vermont
                }
            });

            // DCMP twin of ONT, for Canada_Ontario, with ChairmansQty 2 and DeansListQty 3.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.ONT_DCMP,
                DistrictMode = AwardDistrictModeTypes.DCMP,
                RegionName = "DCMP: Ontario District",
                ChairmansQty = 2,
                DeansListQty = 3,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Canada_Ontario
                }
            });

            // DCMP twin of PNW, covering Alaska, Oregon and Washington.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.PNW_DCMP,
                DistrictMode = AwardDistrictModeTypes.DCMP,
                RegionName = "DCMP: Pacific Northwest District",
                ChairmansQty = 2,
                DeansListQty = 4,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Alaska, AwardRegionIncludesTypes.Oregon, AwardRegionIncludesTypes.Washington
                }
            });

            // DCMP twin of PCH and the last entry added. Georgia now occurs twice in the table,
            // once per mode.
            regions.Add(new AwardAssignmentInformation()
            {
                Region = AwardRegionTypes.PCH_DCMP,
                DistrictMode = AwardDistrictModeTypes.DCMP,
                RegionName = "DCMP: Peachtree District",
                ChairmansQty = 1,
                DeansListQty = 2,
                WoodieFlowersQty = 1,
                VolunteerYearQty = 1,
                IncludedRegions = new List<AwardRegionIncludesTypes>
                {
                    AwardRegionIncludesTypes.Georgia
                }
            });
        }

        /// <summary>
        /// Lowest team number accepted for ForTeam_Judged_RookieOnly awards, inclusive: 8000 passes
        /// and 7999 fails. The field is public and not readonly, so an assignment anywhere changes
        /// the check for every later call.
        /// </summary>
        public static int START_ROOKIE_ALLOWED_RANGE_S2021 = 8000;
        /// <summary>
        /// Exclusive upper bound for every team number that GetAwardWinnerFromFields accepts. With
        /// the lower bound of 1 set there, valid numbers are 1 to 8999, and rookie-only awards
        /// accept 8000 to 8999.
        /// </summary>
        public static int END_TEAM_RANGE_S2021 = 9000;

        /// <summary>
        /// The full table, filled by the static constructor. Each lookup scans it with Single,
        /// which makes sure the key matches exactly one of the 44 entries.
        /// </summary>
        private static List<AwardAssignmentInformation> regions = new List<AwardAssignmentInformation>();

        /// <summary>
        /// Exact lookup by group enum. Single throws InvalidOperationException if no entry has this
        /// Region. Every Region value used in the constructor occurs once, so those values resolve,
        /// and an enum member with no entry throws.
        /// </summary>
        public static AwardAssignmentInformation GetGroupInfo(AwardRegionTypes region)
        {
            return regions.Single(x => x.Region == region);
        }

        /// <summary>
        /// Lookup by area alone. The precondition is that the area occurs in exactly one list;
        /// otherwise Single throws. Areas in a DE district also sit in its DCMP twin, Michigan
        /// being in both FIM and FIM_DCMP, so those areas need the overload that takes a mode.
        /// Areas such as Turkey resolve here. Unknown is in no list, so passing it throws.
        /// </summary>
        public static AwardAssignmentInformation GetGroupInfo(AwardRegionsCountryTypes.AwardRegionIncludesTypes includedRegion)
        {
            return regions.Single(x => x.IncludedRegions.Contains(includedRegion));
        }

        /// <summary>
        /// Area lookup that uses the district mode to choose between the twin entries. The mode is
        /// nullable, so a caller with no mode information can pass null.
        /// </summary>
        public static AwardAssignmentInformation GetGroupInfo(AwardRegionsCountryTypes.AwardRegionIncludesTypes includedRegion, AwardDistrictModeTypes? districtMode)
        {
            // A null mode and an Unknown mode get the same treatment: search every entry that is
            // not DCMP.
            if (!districtMode.HasValue || districtMode == AwardDistrictModeTypes.Unknown)
            {
                // This search covers regional entries and DE entries. For example Michigan with
                // null yields FIM, and Brazil with null yields CSA.
                return regions.Single(x => x.IncludedRegions.Contains(includedRegion) && x.DistrictMode != AwardDistrictModeTypes.DCMP);
            }
            else
            {
                // This search matches only entries whose DistrictMode equals the given mode, using
                // the lifted nullable comparison. Michigan with DCMP yields FIM_DCMP. Brazil with
                // DCMP matches no entry, because CSA is not DCMP, so Single throws.
                return regions.Single(x => x.IncludedRegions.Contains(includedRegion) && x.DistrictMode == districtMode);
            }
        }

        /// <summary>
        /// Turns a regional text code into its enum and reuses the exact lookup. Unlike the enum
        /// overloads, an unrecognised code returns null instead of throwing. A null code throws
        /// NullReferenceException at ToUpper.
        /// </summary>
        public static AwardAssignmentInformation GetGroupInfo(string regionCode)
        {
            // Upper-casing makes "csa", "Csa" and "CSA" the same. Whitespace is not trimmed, so "
            // CSA" matches no case and returns null.
            switch (regionCode.ToUpper())
            {
                case "CSA":
                    return GetGroupInfo(AwardRegionTypes.CSA);

                case "CAE":
                    return GetGroupInfo(AwardRegionTypes.CAE);

                case "CHI":
                    return GetGroupInfo(AwardRegionTypes.CHI);

                case "FLO":
                    return GetGroupInfo(AwardRegionTypes.FLO);

                case "GCV":
                    return GetGroupInfo(AwardRegionTypes.GCV);

                case "GLA":
                    return GetGroupInfo(AwardRegionTypes.GLA);

                case "GSD":
                    return GetGroupInfo(AwardRegionTypes.GSD);

                case "GSF":
                    return GetGroupInfo(AwardRegionTypes.GSF);

                case "ILL":
                    return GetGroupInfo(AwardRegionTypes.ILL);

                case "MEX":
                    return GetGroupInfo(AwardRegionTypes.MEX);

                case "MPL":
                    return GetGroupInfo(AwardRegionTypes.MPL);

                case "MOK":
                    return GetGroupInfo(AwardRegionTypes.MOK);

                case "NYQ":
                    return GetGroupInfo(AwardRegionTypes.NYQ);

                case "PAC":
                    return GetGroupInfo(AwardRegionTypes.PAC);

                case "RMT":
                    return GetGroupInfo(AwardRegionTypes.RMT);

                case "SOE":
                    return GetGroupInfo(AwardRegionTypes.SOE);

                case "SOA":
                    return GetGroupInfo(AwardRegionTypes.SOA);

                case "SOW":
                    return GetGroupInfo(AwardRegionTypes.SOW);

                case "TUR":
                    return GetGroupInfo(AwardRegionTypes.TUR);

                case "UMD":
                    return GetGroupInfo(AwardRegionTypes.UMD);

                case "UOR":
                    return GetGroupInfo(AwardRegionTypes.UOR);

                case "WIS":
                    return GetGroupInfo(AwardRegionTypes.WIS);
                

            }

            // District codes such as "FIM" also end here and return null. They are resolved by the
            // overload that takes isDcmp.
            return null;
        }

        /// <summary>
        /// Same pattern for district codes: the code picks the district, and isDcmp picks the DE
        /// entry or its DCMP twin. A null code throws at ToUpper.
        /// </summary>
        public static AwardAssignmentInformation GetGroupInfo(string districtCode, bool isDcmp)
        {
            // Comparison is case-insensitive through ToUpper, with no trimming, as in the regional
            // overload.
            switch (districtCode.ToUpper())
            {
                case "CHS":
                    // For example ("chs", false) yields CHS and ("chs", true) yields CHS_DCMP. The
                    // enum lookup it calls cannot throw for these values, since each occurs once
                    // in the table.
                    return GetGroupInfo((isDcmp) ? AwardRegionTypes.CHS_DCMP : AwardRegionTypes.CHS);

                case "FIN":
                    return GetGroupInfo((isDcmp) ? AwardRegionTypes.FIN_DCMP : AwardRegionTypes.FIN);

                case "ISR":
                    return GetGroupInfo((isDcmp) ? AwardRegionTypes.ISR_DCMP : AwardRegionTypes.ISR);

                case "FIM":
                    return GetGroupInfo((isDcmp) ? AwardRegionTypes.FIM_DCMP : AwardRegionTypes.FIM);

                case "FIT":
                   return GetGroupInfo((isDcmp) ? AwardRegionTypes.FIT_DCMP : AwardRegionTypes.FIT);

                case "FMA":
                    return GetGroupInfo((isDcmp) ? AwardRegionTypes.FMA_DCMP : AwardRegionTypes.FMA);

                case "FNC":
                    return GetGroupInfo((isDcmp) ? AwardRegionTypes.FNC_DCMP : AwardRegionTypes.FNC);

                case "NEF":
                    return GetGroupInfo((isDcmp) ? AwardRegionTypes.NEF_DCMP : AwardRegionTypes.NEF);

                case "ONT":
                    return GetGroupInfo((isDcmp) ? AwardRegionTypes.ONT_DCMP : AwardRegionTypes.ONT);

                case "PNW":
                    return GetGroupInfo((isDcmp) ? AwardRegionTypes.PNW_DCMP : AwardRegionTypes.PNW);

                case "PCH":
                    return GetGroupInfo((isDcmp) ? AwardRegionTypes.PCH_DCMP : AwardRegionTypes.PCH);
            }

            // Regional codes such as "CSA" are not handled here and return null, so callers must
            // choose the overload that matches the kind of code they hold.
            return null;
        }


        /// <summary>
        /// Checks one raw award row and returns a populated AwardWinner whose flags describe the
        /// outcome; it returns null only for a fully blank row. The award type decides which fields
        /// must be present. The script is checked separately, and a bad script only makes the row
        /// partially invalid. Invalid rows are still returned, carrying the raw values and, in most
        /// cases, a message.
        /// </summary>
        public static Models.AwardAssignment.AwardWinner GetAwardWinnerFromFields(AwardType type, string teamNumberRaw, string nameRaw, bool scriptRequired, string scriptRaw)
        {
            // A row with team number, name and script all null or empty counts as absent, not
            // invalid. Whitespace-only values are not empty here, so a row of blanks goes on and
            // fails the checks below.
            if (string.IsNullOrEmpty(teamNumberRaw) && string.IsNullOrEmpty(nameRaw) && string.IsNullOrEmpty(scriptRaw))
            {
                return null;
            }

            // teamNumberRaw?.Trim() hands null on to TryParse, which returns false. A number is
            // valid only if it parses as an int and lies from 1 to 8999: "254" passes, while "0",
            // "9000" and "254.0" fail. The out variable holds the parsed number even when the
            // range check fails, so later code must test hasValidTeamNumber first.
            bool hasValidTeamNumber = int.TryParse(teamNumberRaw?.Trim(), out int teamNumber) && teamNumber < END_TEAM_RANGE_S2021 && teamNumber > 0;
            // A name counts as valid only if a space remains after trimming, meaning at least two
            // words. A single word fails, and a tab between words fails too, because only the
            // space character is searched for.
            bool hasValidName = !string.IsNullOrEmpty(nameRaw) && nameRaw.Trim().IndexOf(' ') != -1;
            // Only a script that contains some non-whitespace text counts as present.
            bool hasValidScript = !string.IsNullOrEmpty(scriptRaw) && scriptRaw.Trim().Length > 0;

            // Both flags start false. Each branch below must set awardLineValid explicitly, so an
            // AwardType with no case here leaves the row fully invalid and without a message.
            bool awardLineValid = false;
            bool awardScriptValid = false;

            // The winner is created before validation so the branches can write
            // EntryInvalidMessage into it directly.
            Models.AwardAssignment.AwardWinner awardWinner = new Models.AwardAssignment.AwardWinner();
            switch (type)
            {
                // Team awards for any team need only a valid team number; any name or script given
                // is kept but not checked here.
                case AwardType.ForTeam_Judged_AllTeams:
                    if (hasValidTeamNumber)
                    {
                        awardLineValid = true;
                    }
                    else
                    {
                        // String concatenation shows a null raw value as empty, so the message
                        // ends in "(provided )" when no number was supplied.
                        awardWinner.EntryInvalidMessage = "Team Award without valid Team Number (provided " + teamNumberRaw + ")";
                    }

                    break;

                // Person awards need a two-word name; the team number is optional.
                case AwardType.ForPerson:
                    if (hasValidName)
                    {
                        // The team number field is checked only when it is non-empty. A
                        // whitespace-only value counts as supplied, fails parsing, and makes the
                        // row invalid.
                        if (!string.IsNullOrEmpty(teamNumberRaw))
                        {
                            // For example name "Sam Lee" with team "abc" is invalid, and
                            // TeamNumber ends up null.
                            if (hasValidTeamNumber)
                            {
                                awardLineValid = true;
                            }
                            else
                            {
                                awardWinner.EntryInvalidMessage = "Person Award with optional team specified, but invalid (provided " + teamNumberRaw + ")";
                            }
                        }
                        else
                        {
                            // A valid name and no team number at all makes the row valid.
                            awardLineValid = true;
                        }
                    }
                    else
                    {
                        awardWinner.EntryInvalidMessage = "Person Award without valid Name (provided " + nameRaw + ")";
                    }
                    break;

                // Same rule as ForTeam_Judged_AllTeams, with its own message, so callers can tell
                // the two kinds of award apart.
                case AwardType.ForTeam_NotJudged:
                    if (hasValidTeamNumber)
                    {
                        awardLineValid = true;
                    }
                    else
                    {
                        awardWinner.EntryInvalidMessage = "Team Award (non-judged) without valid Team Number (provided " + teamNumberRaw + ")";
                    }
                    break;

                // Rookie-only awards add a lower bound to the normal team-number rule, so only
                // 8000 to 8999 pass.
                case AwardType.ForTeam_Judged_RookieOnly:
                    // For example "8123" passes. "7999" is a valid team number but is refused as
                    // not a rookie, and "9100" already fails hasValidTeamNumber.
                    if (hasValidTeamNumber && teamNumber >= START_ROOKIE_ALLOWED_RANGE_S2021)
                    {
                        awardLineValid = true;
                    }
                    else
                    {
                        awardWinner.EntryInvalidMessage = "Team Award for Rookie Only, but without valid Team Number/Non-Rookie (provided " + teamNumberRaw + ")";
                    }
                    break;
            }

            // The script only matters when it is required: required and present sets the flag, and
            // not required sets it no matter what was sent. Required but missing leaves it false.
            if (scriptRequired == true && hasValidScript == true)
            {
                awardScriptValid = true;
            }
            else if (scriptRequired == false)
            {
                awardScriptValid = true;
            }



            // TeamNumber is set only when the number passed validation, so a bad or out-of-range
            // entry is stored as null, not as the parsed value.
            awardWinner.TeamNumber = (hasValidTeamNumber) ? teamNumber : (int?)null;
            // Name and script are stored as raw input, without trimming, even when the row is
            // invalid.
            awardWinner.Name = nameRaw;
            awardWinner.Script = scriptRaw;

            // A failed award line marks the row both fully and partially invalid. Callers that
            // only check EntryPartiallyInvalid still catch every failure.
            if (awardLineValid == false)
            {
                awardWinner.EntryFullyInvalid = true;
                awardWinner.EntryPartiallyInvalid = true;
            }
            else if (awardScriptValid == false)
            {
                // Reached only when the award line is valid but a required script is missing. Such
                // a row keeps EntryFullyInvalid unchanged from the new object and is marked
                // partially invalid.
                awardWinner.EntryPartiallyInvalid = true;
            }


            // The winner is returned whether valid or not; the flags and message tell the caller
            // which.
            return awardWinner;
        }

        /// <summary>
        /// Maps free-text location fields to an area value for the area-based GetGroupInfo
        /// overloads. It returns Unknown whenever a name is not recognised. Matching needs exact
        /// names after upper-casing and trimming, so spelling, abbreviations and inner spacing all
        /// have to match the case labels.
        /// </summary>
        public static AwardRegionIncludesTypes AwardRegionFromGeography(string country, string stateProv, string city)
        {
            // All three fields are required even though most branches ignore the city and the
            // non-US, non-Canada branch also ignores the state. For example ("Brazil", "", "any")
            // returns Unknown.
            if (string.IsNullOrEmpty(country) || string.IsNullOrEmpty(stateProv) || string.IsNullOrEmpty(city))
            {
                return AwardRegionIncludesTypes.Unknown;
            }

            // Normalizing once here lets every switch below compare against upper-case literals. "
            // usa " becomes "USA", but "Chula  Vista" with two spaces still matches nothing.
            country = country.ToUpper().Trim();
            stateProv = stateProv.ToUpper().Trim();
            city = city.ToUpper().Trim();

            // Only the exact country name "USA" enters the state branch. Other spellings such as
            // "UNITED STATES" fall through to the country switch, where they match nothing and
            // yield Unknown.
            if (country.Equals("USA"))
            {
                switch (stateProv)
                {
                    case "ALABAMA":
                        return AwardRegionIncludesTypes.Alabama;

                    case "ALASKA":
                        return AwardRegionIncludesTypes.Alaska;

                    case "ARIZONA":
                        return AwardRegionIncludesTypes.Arizona;

                    case "ARKANSAS":
                        return AwardRegionIncludesTypes.Arkansas;

                    case "CALIFORNIA":
                        {
                            // California is split by city into four area values, each belonging to
                            // a different regional entry. The city lists below are the only rule
                            // for the split.
                            switch (city)
                            {
                                case "CALEXICO":
                                case "CARLSBAD":
                                case "CHULA VISTA":
                                case "CORONADO":
                                case "EL CENTRO":
                                case "ENCINITAS":
                                case "ESCONDIDO":
                                case "HOLTVILLE":
                                case "IMPERIAL BEACH":
                                case "LA JOLLA":
                                case "LEMON GROVE":
                                case "NATIONAL CITY":
                                case "POWAY":
                                case "SAN DIEGO":
                                case "SAN MARCOS":
                                case "SANTEE":
                                case "VISTA":
                                    return AwardRegionIncludesTypes.California_SanDiego;

                                case "ALHAMBRA":
                                case "ALTADENA":
                                case "ANAHEIM":
                                case "ARCADIA":
                                case "ARROYO GRANDE":
                                case "ATASCADERO":
                                case "BAKERSFIELD":
                                case "BALDWIN PARK":
                                case "BELLFLOWER":
                                case "BEVERLY HILLS":
                                case "BREA":
                                case "CALABASAS":
                                case "CAMARILLO":
                                case "CANOGA PARK":
                                case "CARSON":
                                case "CERRITOS":
                                case "COLTON":
                                case "CORONA":
                                case "CULVER CITY":
                                case "CYPRESS":
                                case "DIAMOND BAR":
                                case "EASTVALE":
                                case "EL SEGUNDO":
                                case "FILLMORE":
                                case "FONTANA":
                                case "FOUNTAIN VALLEY":
                                case "FULLERTON":
                                case "GLENDORA":
                                case "HARBOR CITY":
                                case "HAWTHORNE":
                                case "HERMOSA BEACH":
                                case "HESPERIA":
                                case "HUNTINGTON BEACH":
                                case "INGLEWOOD":
                                case "IRVINE":
                                case "LA CANADA FLINTRIDGE":
                                case "LA CRESCENTA":
                                case "LA MIRADA":
                                case "LA PUENTE":
                                case "LAKE FOREST":
                                case "LAKEWOOD":
                                case "LANCASTER":
                                case "LITTLEROCK":
                                case "LONG BEACH":
                                case "LOS ANGELES":
                                case "MENTONE":
                                case "MISSION HILLS":
                                case "NEWBURY PARK":
                                case "NEWHALL":
                                case "NEWPORT BEACH":
                                case "NEWPORT COAST":
                                case "ORANGE":
                                case "ORCUTT":
                                case "OXNARD":
                                case "PALMDALE":
                                case "PALOS VERDES ESTATES":
                                case "PERRIS":
                                case "PORT HUENEME CBC BASE":
                                case "QUARTZ HILL":
                                case "RANCHO CUCAMONGA":
                                case "RANCHO PALOS VERDES":
                                case "RANCHO SANTA MARGARITA":
                                case "REDONDO BEACH":
                                case "RIVERSIDE":
                                case "ROLLING HILLS ESTATES":
                                case "ROSAMOND":
                                case "ROSEMEAD":
                                case "SAN BERNARDINO":
                                case "SAN JUAN CAPISTRANO":
                                case "SAN MARINO":
                                case "SAN PEDRO":
                                case "SANTA ANA":
                                case "SANTA BARBARA":
                                case "SANTA FE SPRINGS":
                                case "SANTA MARIA":
                                case "SANTA MONICA":
                                case "SANTA PAULA":
                                case "SANTA YNEZ":
                                case "SHERMAN OAKS":
                                case "SOUTH GATE":
                                case "STEVENSON RANCH":
                                case "STUDIO CITY":
                                case "SYLMAR":
                                case "TEHACHAPI":
                                case "TEMECULA":
                                case "TORRANCE":
                                case "UPLAND":
                                case "VALLEY GLEN":
                                case "VAN NUYS":
                                case "VALENCIA":
                                case "VENTURA":
                                case "WALNUT":
                                case "WEST COVINA":
                                case "WEST HILLS":
                                case "WESTMINSTER":
                                case "WINCHESTER":
                                case "YUCAIPA":
                                case "YUCCA VALLEY":
                                    return AwardRegionIncludesTypes.California_LosAngeles;

                                case "ALAMEDA":
                                case "ATHERTON":
                                case "BELMONT":
                                case "BERKELEY":
                                case "BURLINGAME":
                                case "CAMPBELL":
                                case "CARMEL":
                                case "CASTRO VALLEY":
                                case "CASTROVILLE":
                                case "CONCORD":
                                case "CUPERTINO":
                                case "DANVILLE":
                                case "DUBLIN":
                                case "EAST PALO ALTO":
                                case "FREMONT":
                                case "GREENFIELD":
                                case "HAYWARD":
                                case "HILLSBOROUGH":
                                case "HOLLISTER":
                                case "LAFAYETTE":
                                case "LIVERMORE":
                                case "LOS ALTOS":
                                case "LOS GATOS":
                                case "MARINA":
                                case "MILLBRAE":
                                case "MONTEREY":
                                case "MORGAN HILL":
                                case "MOUNTAIN VIEW":
                                case "NAPA":
                                case "NOVATO":
                                case "OAKLAND":
                                case "PACIFIC GROVE":
                                case "PALO ALTO":
                                case "PEBBLE BEACH":
                                case "PIEDMONT":
                                case "PITTSBURG":
                                case "PLEASANT HILL":
                                case "PORTOLA VALLEY":
                                case "REDWOOD CITY":
                                case "RICHMOND":
                                case "ROHNERT PARK":
                                case "SALINAS":
                                case "SAN FRANCISCO":
                                case "SAN JOSE":
                                case "SAN LORENZO":
                                case "SAN MATEO":
                                case "SANTA ROSA":
                                case "SARATOGA":
                                case "SUNNYVALE":
                                case "WOODSIDE":
                                    return AwardRegionIncludesTypes.California_BayArea;

                                case "ATWATER":
                                case "CLOVIS":
                                case "DAVIS":
                                case "ELK GROVE":
                                case "FAIRFIELD":
                                case "FRESNO":
                                case "GRANITE BAY":
                                case "LIVINGSTON":
                                case "LODI":
                                case "MADERA":
                                case "MERCED":
                                case "MODESTO":
                                case "ORANGE COVE":
                                case "OROVILLE":
                                case "PLACERVILLE":
                                case "RIPON":
                                case "ROSEVILLE":
                                case "SACRAMENTO":
                                case "SANGER":
                                case "VACAVILLE":
                                case "VALLEJO":
                                case "VISALIA":
                                case "WINTERS":
                                case "WOODLAND":
                                    return AwardRegionIncludesTypes.California_CentralValley;

                            }

                            // A California city that appears in none of the four lists yields
                            // Unknown, not a default California area.
                            return AwardRegionIncludesTypes.Unknown;
                        }

                    case "COLORADO":
                        return AwardRegionIncludesTypes.Colorado;

                    case "CONNECTICUT":
                        return AwardRegionIncludesTypes.Connecticut;

                    case "DELAWARE":
                        return AwardRegionIncludesTypes.Delaware;

                    case "DISTRICT OF COLUMBIA":
                        return AwardRegionIncludesTypes.DistrictOfColumbia;

                    case "FLORIDA":
                        return AwardRegionIncludesTypes.Florida;

                    case "GEORGIA":
                        return AwardRegionIncludesTypes.Georgia;

                    case "HAWAII":
                        return AwardRegionIncludesTypes.Hawaii;

                    case "IDAHO":
                        return AwardRegionIncludesTypes.Idaho;

                    case "ILLINOIS":
                        return AwardRegionIncludesTypes.Illinois;

                    case "INDIANA":
                        return AwardRegionIncludesTypes.Indiana;

                    case "IOWA":
                        return AwardRegionIncludesTypes.Iowa;

                    case "KANSAS":
                        return AwardRegionIncludesTypes.Kansas;

                    case "KENTUCKY":
                        return AwardRegionIncludesTypes.Kentucky;

                    case "LOUISIANA":
                        return AwardRegionIncludesTypes.Louisiana;

                    case "MAINE":
                        return AwardRegionIncludesTypes.Maine;

                    case "MARYLAND":
                        return AwardRegionIncludesTypes.Maryland;

                    case "MASSACHUSETTS":
                        return AwardRegionIncludesTypes.Massachusetts;

                    case "MICHIGAN":
                        return AwardRegionIncludesTypes.Michigan;

                    case "MINNESOTA":
                        return AwardRegionIncludesTypes.Minnesota;

                    case "MISSISSIPPI":
                        return AwardRegionIncludesTypes.Mississippi;

                    case "MISSOURI":
                        return AwardRegionIncludesTypes.Missouri;

                    case "MONTANA":
                        return AwardRegionIncludesTypes.Montana;

                    case "NEBRASKA":
                        return AwardRegionIncludesTypes.Nebraska;

                    case "NEVADA":
                        return AwardRegionIncludesTypes.Nevada;

                    case "NEW HAMPSHIRE":
                        return AwardRegionIncludesTypes.NewHampshire;

                    case "NEW JERSEY":
                        return AwardRegionIncludesTypes.NewJersey;

                    case "NEW MEXICO":
                        return AwardRegionIncludesTypes.NewMexico;

                    case "NEW YORK":
                        return AwardRegionIncludesTypes.NewYork;

                    case "NORTH CAROLINA":
                        return AwardRegionIncludesTypes.NorthCarolina;

                    case "NORTH DAKOTA":
                        return AwardRegionIncludesTypes.NorthDakota;

                    case "OHIO":
                        return AwardRegionIncludesTypes.Ohio;

                    case "OKLAHOMA":
                        return AwardRegionIncludesTypes.Oklahoma;

                    case "OREGON":
                        return AwardRegionIncludesTypes.Oregon;

                    case "PENNSYLVANIA":
                        // Pennsylvania is split by city into western and eastern area values,
                        // which belong to different entries (UOR and FMA).
                        switch (city)
                        {
                            case "ERIE":
                            case "ALLISON PARK":
                            case "BRIDGEVILLE":
                            case "CANONSBURG":
                            case "CHAMBERSBURG":
                            case "CLAYSVILLE":
                            case "CRANBERRY TOWNSHIP":
                            case "EMLENTON":
                            case "FAIRVIEW":
                            case "GREENSBURG":
                            case "HARBORCREEK":
                            case "JEANNETTE":
                            case "JOHNSTOWN":
                            case "MCKEESPORT":
                            case "MONROEVILLE":
                            case "MURRYSVILLE":
                            case "NATRONA HEIGHTS":
                            case "NEW BETHLEHEM":
                            case "NEW STANTON":
                            case "PITTSBURGH":
                            case "SHARON":
                            case "STATE COLLEGE":
                                return AwardRegionIncludesTypes.Pennsylvania_West;

                            case "AMBLER":
                            case "ARDMORE":
                            case "ASTON":
                            case "BENSALEM":
                            case "BETHLEHEM":
                            case "BRYN MAWR":
                            case "CENTER VALLEY":
                            case "CHELTENHAM":
                            case "CHESTER":
                            case "CLARKS SUMMIT":
                            case "COLLEGEVILLE":
                            case "CONSHOHOCKEN":
                            case "DOWNINGTOWN":
                            case "EASTON":
                            case "FLOURTOWN":
                            case "HARRISBURG":
                            case "HAVERTOWN":
                            case "HONESDALE":
                            case "HORSHAM":
                            case "JENKINTOWN":
                            case "KENNETT SQUARE":
                            case "KINTNERSVILLE":
                            case "LANSDALE":
                            case "MALVERN":
                            case "NEWTOWN SQUARE":
                            case "PALMYRA":
                            case "PHILADELPHIA":
                            case "PROSPECT PARK":
                            case "TUNKHANNOCK":
                            case "WALLINGFORD":
                            case "WARMINSTER":
                            case "WEST CHESTER":
                            case "WEST GROVE":
                            case "WYNCOTE":
                            case "WYNDMOOR":
                            case "YORK":
                                return AwardRegionIncludesTypes.Pennsylvania_East;

                        }

                        // A Pennsylvania city in neither list yields Unknown.
                        return AwardRegionIncludesTypes.Unknown;

                    case "RHODE ISLAND":
                        return AwardRegionIncludesTypes.RhodeIsland;

                    case "SOUTH CAROLINA":
                        return AwardRegionIncludesTypes.SouthCarolina;

                    case "SOUTH DAKOTA":
                        return AwardRegionIncludesTypes.SouthDakota;

                    case "TENNESSEE":
                        return AwardRegionIncludesTypes.Tennessee;

                    case "TEXAS":
                        return AwardRegionIncludesTypes.Texas;

                    case "UTAH":
                        return AwardRegionIncludesTypes.Utah;

                    case "VERMONT":
                        return AwardRegionIncludesTypes.Vermont;

                    case "VIRGINIA":
                        return AwardRegionIncludesTypes.Virginia;

                    case "WASHINGTON":
                        return AwardRegionIncludesTypes.Washington;

                    case "WEST VIRGINIA":
                        return AwardRegionIncludesTypes.WestVirginia;

                    case "WISCONSIN":
                        return AwardRegionIncludesTypes.Wisconsin;

                    case "WYOMING":
                        return AwardRegionIncludesTypes.Wyoming;

                    default:
                        // Any unlisted state name returns Unknown, including abbreviations such as
                        // "CA", since only full names are matched.
                        return AwardRegionIncludesTypes.Unknown;
                }
            }
            else if (country.Equals("CANADA"))
            {
                // Canada is resolved in two steps. First the province name becomes a province
                // enum, then the provinces are grouped into three area values. Both spellings of
                // Quebec therefore share one grouping rule.
                AwardRegionsStateTypes.AwardRegionsProvinces provinceType;

                switch (stateProv)
                {
                    case "ALBERTA":
                        provinceType = AwardRegionsStateTypes.AwardRegionsProvinces.Alberta;
                        break;
                    case "BRITISH COLUMBIA":
                        provinceType = AwardRegionsStateTypes.AwardRegionsProvinces.BritishColumbia;
                        break;
                    case "MANITOBA":
                        provinceType = AwardRegionsStateTypes.AwardRegionsProvinces.Manitoba;
                        break;
                    case "NEW BRUNSWICK":
                        provinceType = AwardRegionsStateTypes.AwardRegionsProvinces.NewBrunswick;
                        break;
                    case "NEWFOUNDLAND":
                        provinceType = AwardRegionsStateTypes.AwardRegionsProvinces.Newfoundland;
                        break;
                    case "NORTHWEST TERRITORIES":
                        provinceType = AwardRegionsStateTypes.AwardRegionsProvinces.NorthwestTerritories;
                        break;
                    case "NOVA SCOTIA":
                        provinceType = AwardRegionsStateTypes.AwardRegionsProvinces.NovaScotia;
                        break;
                    case "NUNAVUT":
                        provinceType = AwardRegionsStateTypes.AwardRegionsProvinces.Nunavut;
                        break;
                    case "ONTARIO":
                        provinceType = AwardRegionsStateTypes.AwardRegionsProvinces.Ontario;
                        break;
                    // Both "QUÉBEC" and "QUEBEC" are accepted, so input with or without the accent
                    // matches.
                    case "QUÉBEC":
                    case "QUEBEC":
                        provinceType = AwardRegionsStateTypes.AwardRegionsProvinces.Quebec;
                        break;
                    case "PRINCE EDWARD ISLAND":
                        provinceType = AwardRegionsStateTypes.AwardRegionsProvinces.PrinceEdwardIsland;
                        break;
                    case "SASKATCHEWAN":
                        provinceType = AwardRegionsStateTypes.AwardRegionsProvinces.Saskatchewan;
                        break;
                    case "YUKON":
                        provinceType = AwardRegionsStateTypes.AwardRegionsProvinces.Yukon;
                        break;
                    default:
                        // An unrecognised province becomes Unknown here and is mapped to the
                        // Unknown area value by the second switch.
                        provinceType = AwardRegionsStateTypes.AwardRegionsProvinces.Unknown;
                        break;
                }

                // Six provinces and territories become Canada_Other (the RMT entry), six become
                // Canada_Quebec (the NYQ entry), and Ontario becomes Canada_Ontario (the ONT
                // district and its DCMP twin).
                switch (provinceType)
                {
                    case AwardRegionsStateTypes.AwardRegionsProvinces.Alberta:
                    case AwardRegionsStateTypes.AwardRegionsProvinces.BritishColumbia:
                    case AwardRegionsStateTypes.AwardRegionsProvinces.Manitoba:
                    case AwardRegionsStateTypes.AwardRegionsProvinces.Saskatchewan:
                    case AwardRegionsStateTypes.AwardRegionsProvinces.NorthwestTerritories:
                    case AwardRegionsStateTypes.AwardRegionsProvinces.Yukon:
                        return AwardRegionIncludesTypes.Canada_Other;
                    case AwardRegionsStateTypes.AwardRegionsProvinces.NewBrunswick:
                    case AwardRegionsStateTypes.AwardRegionsProvinces.Newfoundland:
                    case AwardRegionsStateTypes.AwardRegionsProvinces.NovaScotia:
                    case AwardRegionsStateTypes.AwardRegionsProvinces.PrinceEdwardIsland:
                    case AwardRegionsStateTypes.AwardRegionsProvinces.Quebec:
                    case AwardRegionsStateTypes.AwardRegionsProvinces.Nunavut:
                        return AwardRegionIncludesTypes.Canada_Quebec;
                    case AwardRegionsStateTypes.AwardRegionsProvinces.Ontario:
                        return AwardRegionIncludesTypes.Canada_Ontario;
                    case AwardRegionsStateTypes.AwardRegionsProvinces.Unknown:
                    default:
                        return AwardRegionIncludesTypes.Unknown;
                }
            }
            else
            {
                // Here only the country decides the result; state and city were needed only to
                // pass the empty-input check.
                switch (country)
                {

                    case "AFGHANISTAN":
                        return AwardRegionIncludesTypes.Afghanistan;

                    case "AUSTRALIA":
                        return AwardRegionIncludesTypes.Australia;

                    case "BRAZIL":
                        return AwardRegionIncludesTypes.Brazil;

                    case "CHINA":
                        return AwardRegionIncludesTypes.China;

                    case "CHINESE TAIPEI":
                        return AwardRegionIncludesTypes.ChineseTaipei;

                    case "COLOMBIA":
                        return AwardRegionIncludesTypes.Colombia;

                    case "CROATIA":
                        return AwardRegionIncludesTypes.Croatia;

                    case "DOMINICAN REPUBLIC":
                        return AwardRegionIncludesTypes.DominicanRepublic;

                    case "FRANCE":
                        return AwardRegionIncludesTypes.France;

                    case "GERMANY":
                        return AwardRegionIncludesTypes.Germany;

                    case "INDIA":
                        return AwardRegionIncludesTypes.India;

                    case "INDONESIA":
                        return AwardRegionIncludesTypes.Indonesia;

                    case "ISRAEL":
                        return AwardRegionIncludesTypes.Israel;

                    case "JAPAN":
                        return AwardRegionIncludesTypes.Japan;

                    case "KAZAKHSTAN":
                        return AwardRegionIncludesTypes.Kazakhstan;

                    case "LESOTHO":
                        return AwardRegionIncludesTypes.Lesotho;

                    case "LIBYA":
                        return AwardRegionIncludesTypes.Libya;

                    case "MEXICO":
                        return AwardRegionIncludesTypes.Mexico;

                    case "NETHERLANDS":
                        return AwardRegionIncludesTypes.Netherlands;

                    case "NEW ZEALAND":
                        return AwardRegionIncludesTypes.NewZealand;

                    case "NORWAY":
                        return AwardRegionIncludesTypes.Norway;

                    case "PANAMA":
                        return AwardRegionIncludesTypes.Panama;

                    case "POLAND":
                        return AwardRegionIncludesTypes.Poland;

                    case "SINGAPORE":
                        return AwardRegionIncludesTypes.Singapore;

                    case "SOUTH AFRICA":
                        return AwardRegionIncludesTypes.SouthAfrica;

                    case "TURKEY":
                        return AwardRegionIncludesTypes.Turkey;

                    case "UKRAINE":
                        return AwardRegionIncludesTypes.Ukraine;

                    case "UNITED KINGDOM":
                        return AwardRegionIncludesTypes.UnitedKingdom;

                    case "VIETNAM":
                        return AwardRegionIncludesTypes.Vietnam;
                }

                // A country not listed above returns Unknown. Passing Unknown to an area lookup
                // throws, because no entry lists it.
                return AwardRegionIncludesTypes.Unknown;
            }
        }
    }
}
