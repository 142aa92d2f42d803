/*
 * Lists of places for award regions, each enum nested inside a class that serves only as a naming
 * scope. Code therefore refers to them as AwardRegionsCountryTypes.AwardRegionIncludesTypes,
 * AwardRegionsStateTypes.AwardRegionsStates and AwardRegionsStateTypes.AwardRegionsProvinces. One
 * list mixes countries, Canadian parts and US states, some split into subareas. The other two hold
 * whole US states and Canadian provinces and territories. Every enum starts with Unknown at value
 * 0, so a default or unset value reads as Unknown.
 */
namespace RALVIDOR.GameSpecific.S2021.AtHome.Enums
{
    /// <summary>
    /// The class declares no members of its own and only holds the nested enum, so its name acts as
    /// a prefix.
    /// </summary>
    public class AwardRegionsCountryTypes
    {
        /// <summary>
        /// California and Pennsylvania appear as several subarea members and Canada as three
        /// members, so a value here does not map one-to-one onto the state or province enums, and
        /// parsing a split member's name into them fails. Positions also differ: Alabama is 33 here
        /// but 1 in AwardRegionsStates, so casting the integer between the enums gives a different
        /// place.
        /// </summary>
        public enum AwardRegionIncludesTypes
        {
            Unknown,
            Afghanistan,
            Australia,
            Brazil,
            Canada_Quebec,
            Canada_Ontario,
            Canada_Other,
            China,
            ChineseTaipei,
            Colombia,
            Croatia,
            DominicanRepublic,
            France,
            Germany,
            India,
            Indonesia,
            Israel,
            Japan,
            Kazakhstan,
            Lesotho,
            Libya,
            Mexico,
            Netherlands,
            NewZealand,
            Norway,
            Panama,
            Poland,
            Singapore,
            SouthAfrica,
            Turkey,
            Ukraine,
            UnitedKingdom,
            Vietnam,
            // US States
            Alabama,
            Alaska,
            Arkansas,
            Arizona,
            California_BayArea,
            California_SanDiego,
            California_LosAngeles,
            California_CentralValley,
            Colorado,
            Connecticut,
            DistrictOfColumbia,
            Delaware,
            Florida,
            Georgia,
            Hawaii,
            Iowa,
            Idaho,
            Illinois,
            Indiana,
            Kansas,
            Kentucky,
            Louisiana,
            Massachusetts,
            Maryland,
            Maine,
            Michigan,
            Minnesota,
            Missouri,
            Mississippi,
            Montana,
            NorthCarolina,
            NorthDakota,
            Nebraska,
            NewHampshire,
            NewJersey,
            NewMexico,
            Nevada,
            NewYork,
            Oklahoma,
            Ohio,
            Oregon,
            Pennsylvania_West,
            Pennsylvania_East,
            RhodeIsland,
            SouthCarolina,
            SouthDakota,
            Tennessee,
            Texas,
            Utah,
            Virginia,
            Vermont,
            Washington,
            Wisconsin,
            WestVirginia,
            Wyoming
        }
    }
    /// <summary>
    /// Scopes two nested enums whose members are numbered by position from Unknown = 0.
    /// </summary>
    public class AwardRegionsStateTypes
    {
        public enum AwardRegionsStates
        {
            Unknown,
            Alabama,
            Alaska,
            Arkansas,
            Arizona,
            California,
            Colorado,
            Connecticut,
            DistrictOfColumbia,
            Delaware,
            Florida,
            Georgia,
            Hawaii,
            Iowa,
            Idaho,
            Illinois,
            Indiana,
            Kansas,
            Kentucky,
            Louisiana,
            Massachusetts,
            Maryland,
            Maine,
            Michigan,
            Minnesota,
            Missouri,
            Mississippi,
            Montana,
            NorthCarolina,
            NorthDakota,
            Nebraska,
            NewHampshire,
            NewJersey,
            NewMexico,
            Nevada,
            NewYork,
            Oklahoma,
            Ohio,
            Oregon,
            Pennsylvania,
            RhodeIsland,
            SouthCarolina,
            SouthDakota,
            Tennessee,
            Texas,
            Utah,
            Virginia,
            Vermont,
            Washington,
            Wisconsin,
            WestVirginia,
            Wyoming
        }

        /// <summary>
        /// Ontario here is 7, while Canada_Ontario in AwardRegionIncludesTypes is 5, so these
        /// values can be converted to and from that enum only by explicit mapping, not by cast.
        /// </summary>
        public enum AwardRegionsProvinces
        {
            Unknown,
            Alberta,
            BritishColumbia,
            Manitoba,
            NewBrunswick,
            Newfoundland,
            NovaScotia,
            Ontario,
            PrinceEdwardIsland,
            Quebec,
            Saskatchewan,
            NorthwestTerritories,
            Nunavut,
            Yukon
        }
    }
}
