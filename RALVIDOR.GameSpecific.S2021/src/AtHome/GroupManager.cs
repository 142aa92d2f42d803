/*
 * Keeps a fixed in-memory table of GroupInfo entries and answers lookups on it, either by
 * GroupTypes value or by a code string that is matched without regard to case. The static
 * constructor fills the private list once, in ascending GroupNumber order, before either lookup
 * can run. Nothing adds to or removes from the list after that. Both lookups scan the whole list
 * with SingleOrDefault, so they return null when no entry matches and throw when more than one
 * does. The table has 117 entries: numbers 1 to 61 have PresentsSkillsAwards true, and numbers 62
 * to 118 have it false.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;

using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.GameSpecific.S2021.AtHome;

/// <summary>
/// Static, so there are no instances: every caller in the process shares the one table and the two
/// lookups below.
/// </summary>
public static class GroupManager
{
    /// <summary>
    /// Filled only by the static constructor and never exposed, so its contents are fixed once the
    /// type is initialised. Entries are GroupInfo class instances, and the lookups return these
    /// same objects rather than copies. Setting a property on a returned entry therefore changes
    /// what every later lookup sees.
    /// </summary>
    private static List<GroupInfo> groups;

    /// <summary>
    /// The runtime runs a static constructor once, before the first access to any member of
    /// GroupManager. That means the list is always fully built before GetGroupInfo runs, even on
    /// the very first call.
    /// </summary>
    static GroupManager()
    {
        // Starts from an empty list; each Add below appends, so list order is the order of these
        // statements, which is ascending GroupNumber.
        groups = new List<GroupInfo>();
        // The first entry is written across several lines, but it has the same five properties as
        // every single-line entry below. GroupId must differ from every other entry's, or the enum
        // lookup throws instead of returning an entry. GroupCode must likewise be unique, or the
        // string lookup throws.
        groups.Add(
            new GroupInfo
            {
                GroupId = GroupTypes.Hydrogen,
                GroupCode = "H",
                GroupName = "Hydrogen",
                GroupNumber = 1,
                PresentsSkillsAwards = true,
            }
        );

        // Every GroupCode is stored fully upper case, one or two letters. The string lookup
        // upper-cases its input and then compares exactly. A code added here in mixed case, such
        // as "He", could never be found by code.
        groups.Add(new GroupInfo { GroupId = GroupTypes.Helium, GroupCode = "HE", GroupName = "Helium", GroupNumber = 2, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Lithium, GroupCode = "LI", GroupName = "Lithium", GroupNumber = 3, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Beryllium, GroupCode = "BE", GroupName = "Beryllium", GroupNumber = 4, PresentsSkillsAwards = true });
        // One-letter codes such as "B" sit alongside two-letter ones such as "BE" and "BR".
        // Matching is whole-string equality, not prefix matching. So "b" finds only Boron, and
        // "be" finds only Beryllium.
        groups.Add(new GroupInfo { GroupId = GroupTypes.Boron, GroupCode = "B", GroupName = "Boron", GroupNumber = 5, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Carbon, GroupCode = "C", GroupName = "Carbon", GroupNumber = 6, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Nitrogen, GroupCode = "N", GroupName = "Nitrogen", GroupNumber = 7, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Oxygen, GroupCode = "O", GroupName = "Oxygen", GroupNumber = 8, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Fluorine, GroupCode = "F", GroupName = "Fluorine", GroupNumber = 9, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Neon, GroupCode = "NE", GroupName = "Neon", GroupNumber = 10, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Sodium, GroupCode = "NA", GroupName = "Sodium", GroupNumber = 11, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Magnesium, GroupCode = "MG", GroupName = "Magnesium", GroupNumber = 12, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Aluminium, GroupCode = "AL", GroupName = "Aluminium", GroupNumber = 13, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Silicon, GroupCode = "SI", GroupName = "Silicon", GroupNumber = 14, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Phosphorus, GroupCode = "P", GroupName = "Phosphorus", GroupNumber = 15, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Sulfur, GroupCode = "S", GroupName = "Sulfur", GroupNumber = 16, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Chlorine, GroupCode = "CL", GroupName = "Chlorine", GroupNumber = 17, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Argon, GroupCode = "AR", GroupName = "Argon", GroupNumber = 18, PresentsSkillsAwards = true });
        // "K" shows that a code need not share a first letter with GroupName. The string lookup
        // reads only GroupCode, so "Potassium" as input matches nothing and yields null.
        groups.Add(new GroupInfo { GroupId = GroupTypes.Potassium, GroupCode = "K", GroupName = "Potassium", GroupNumber = 19, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Calcium, GroupCode = "CA", GroupName = "Calcium", GroupNumber = 20, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Scandium, GroupCode = "SC", GroupName = "Scandium", GroupNumber = 21, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Titanium, GroupCode = "TI", GroupName = "Titanium", GroupNumber = 22, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Vanadium, GroupCode = "V", GroupName = "Vanadium", GroupNumber = 23, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Chromium, GroupCode = "CR", GroupName = "Chromium", GroupNumber = 24, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Manganese, GroupCode = "MN", GroupName = "Manganese", GroupNumber = 25, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Iron, GroupCode = "FE", GroupName = "Iron", GroupNumber = 26, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Cobalt, GroupCode = "CO", GroupName = "Cobalt", GroupNumber = 27, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Nickel, GroupCode = "NI", GroupName = "Nickel", GroupNumber = 28, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Copper, GroupCode = "CU", GroupName = "Copper", GroupNumber = 29, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Zinc, GroupCode = "ZN", GroupName = "Zinc", GroupNumber = 30, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Gallium, GroupCode = "GA", GroupName = "Gallium", GroupNumber = 31, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Germanium, GroupCode = "GE", GroupName = "Germanium", GroupNumber = 32, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Arsenic, GroupCode = "AS", GroupName = "Arsenic", GroupNumber = 33, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Selenium, GroupCode = "SE", GroupName = "Selenium", GroupNumber = 34, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Bromine, GroupCode = "BR", GroupName = "Bromine", GroupNumber = 35, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Krypton, GroupCode = "KR", GroupName = "Krypton", GroupNumber = 36, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Rubidium, GroupCode = "RB", GroupName = "Rubidium", GroupNumber = 37, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Strontium, GroupCode = "SR", GroupName = "Strontium", GroupNumber = 38, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Yttrium, GroupCode = "Y", GroupName = "Yttrium", GroupNumber = 39, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Zirconium, GroupCode = "ZR", GroupName = "Zirconium", GroupNumber = 40, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Niobium, GroupCode = "NB", GroupName = "Niobium", GroupNumber = 41, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Molybdenum, GroupCode = "MO", GroupName = "Molybdenum", GroupNumber = 42, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Technetium, GroupCode = "TC", GroupName = "Technetium", GroupNumber = 43, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Ruthenium, GroupCode = "RU", GroupName = "Ruthenium", GroupNumber = 44, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Rhodium, GroupCode = "RH", GroupName = "Rhodium", GroupNumber = 45, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Palladium, GroupCode = "PD", GroupName = "Palladium", GroupNumber = 46, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Silver, GroupCode = "AG", GroupName = "Silver", GroupNumber = 47, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Cadmium, GroupCode = "CD", GroupName = "Cadmium", GroupNumber = 48, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Indium, GroupCode = "IN", GroupName = "Indium", GroupNumber = 49, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Tin, GroupCode = "SN", GroupName = "Tin", GroupNumber = 50, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Antimony, GroupCode = "SB", GroupName = "Antimony", GroupNumber = 51, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Tellurium, GroupCode = "TE", GroupName = "Tellurium", GroupNumber = 52, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Iodine, GroupCode = "I", GroupName = "Iodine", GroupNumber = 53, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Xenon, GroupCode = "XE", GroupName = "Xenon", GroupNumber = 54, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Caesium, GroupCode = "CS", GroupName = "Caesium", GroupNumber = 55, PresentsSkillsAwards = true });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Barium, GroupCode = "BA", GroupName = "Barium", GroupNumber = 56, PresentsSkillsAwards = true });
        // GroupNumber rises by exactly one per entry from 1 up to this one, 57.
        groups.Add(new GroupInfo { GroupId = GroupTypes.Lanthanum, GroupCode = "LA", GroupName = "Lanthanum", GroupNumber = 57, PresentsSkillsAwards = true });
        // Numbering resumes at 59, so no entry carries GroupNumber 58. GroupNumber is stored data
        // only: neither lookup reads it, so they are unaffected. A caller that walks numbers 1 to
        // 118 expecting one entry each would find one fewer.
        groups.Add(new GroupInfo { GroupId = GroupTypes.Praseodymium, GroupCode = "PR", GroupName = "Praseodymium", GroupNumber = 59, PresentsSkillsAwards = true });

        // From here the numbers again rise by one per entry, up to 118 at the end of the table.
        groups.Add(new GroupInfo { GroupId = GroupTypes.Neodymium, GroupCode = "ND", GroupName = "Neodymium", GroupNumber = 60, PresentsSkillsAwards = true });
        // Promethium, number 61, is the last entry with PresentsSkillsAwards true.
        groups.Add(new GroupInfo { GroupId = GroupTypes.Promethium, GroupCode = "PM", GroupName = "Promethium", GroupNumber = 61, PresentsSkillsAwards = true });
        // From Samarium, number 62, onward, every entry has PresentsSkillsAwards false. That gives
        // 60 entries with true and 57 with false.
        groups.Add(new GroupInfo { GroupId = GroupTypes.Samarium, GroupCode = "SM", GroupName = "Samarium", GroupNumber = 62, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Europium, GroupCode = "EU", GroupName = "Europium", GroupNumber = 63, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Gadolinium, GroupCode = "GD", GroupName = "Gadolinium", GroupNumber = 64, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Terbium, GroupCode = "TB", GroupName = "Terbium", GroupNumber = 65, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Dysprosium, GroupCode = "DY", GroupName = "Dysprosium", GroupNumber = 66, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Holmium, GroupCode = "HO", GroupName = "Holmium", GroupNumber = 67, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Erbium, GroupCode = "ER", GroupName = "Erbium", GroupNumber = 68, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Thulium, GroupCode = "TM", GroupName = "Thulium", GroupNumber = 69, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Ytterbium, GroupCode = "YB", GroupName = "Ytterbium", GroupNumber = 70, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Lutetium, GroupCode = "LU", GroupName = "Lutetium", GroupNumber = 71, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Hafnium, GroupCode = "HF", GroupName = "Hafnium", GroupNumber = 72, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Tantalum, GroupCode = "TA", GroupName = "Tantalum", GroupNumber = 73, PresentsSkillsAwards = false });
        // "W", like "U" and "Y", is a one-letter code. An input of "w" upper-cases to "W" and
        // finds Tungsten; "WW" matches nothing and returns null.
        groups.Add(new GroupInfo { GroupId = GroupTypes.Tungsten, GroupCode = "W", GroupName = "Tungsten", GroupNumber = 74, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Rhenium, GroupCode = "RE", GroupName = "Rhenium", GroupNumber = 75, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Osmium, GroupCode = "OS", GroupName = "Osmium", GroupNumber = 76, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Iridium, GroupCode = "IR", GroupName = "Iridium", GroupNumber = 77, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Platinum, GroupCode = "PT", GroupName = "Platinum", GroupNumber = 78, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Gold, GroupCode = "AU", GroupName = "Gold", GroupNumber = 79, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Mercury, GroupCode = "HG", GroupName = "Mercury", GroupNumber = 80, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Thallium, GroupCode = "TL", GroupName = "Thallium", GroupNumber = 81, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Lead, GroupCode = "PB", GroupName = "Lead", GroupNumber = 82, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Bismuth, GroupCode = "BI", GroupName = "Bismuth", GroupNumber = 83, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Polonium, GroupCode = "PO", GroupName = "Polonium", GroupNumber = 84, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Astatine, GroupCode = "AT", GroupName = "Astatine", GroupNumber = 85, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Radon, GroupCode = "RN", GroupName = "Radon", GroupNumber = 86, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Francium, GroupCode = "FR", GroupName = "Francium", GroupNumber = 87, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Radium, GroupCode = "RA", GroupName = "Radium", GroupNumber = 88, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Actinium, GroupCode = "AC", GroupName = "Actinium", GroupNumber = 89, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Thorium, GroupCode = "TH", GroupName = "Thorium", GroupNumber = 90, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Protactinium, GroupCode = "PA", GroupName = "Protactinium", GroupNumber = 91, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Uranium, GroupCode = "U", GroupName = "Uranium", GroupNumber = 92, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Neptunium, GroupCode = "NP", GroupName = "Neptunium", GroupNumber = 93, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Plutonium, GroupCode = "PU", GroupName = "Plutonium", GroupNumber = 94, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Americium, GroupCode = "AM", GroupName = "Americium", GroupNumber = 95, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Curium, GroupCode = "CM", GroupName = "Curium", GroupNumber = 96, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Berkelium, GroupCode = "BK", GroupName = "Berkelium", GroupNumber = 97, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Californium, GroupCode = "CF", GroupName = "Californium", GroupNumber = 98, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Einsteinium, GroupCode = "ES", GroupName = "Einsteinium", GroupNumber = 99, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Fermium, GroupCode = "FM", GroupName = "Fermium", GroupNumber = 100, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Mendelevium, GroupCode = "MD", GroupName = "Mendelevium", GroupNumber = 101, PresentsSkillsAwards = false });
        // The code "NO" is matched like any other. The inputs "no", "No" and "NO" all upper-case
        // to "NO" and return the Nobelium entry.
        groups.Add(new GroupInfo { GroupId = GroupTypes.Nobelium, GroupCode = "NO", GroupName = "Nobelium", GroupNumber = 102, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Lawrencium, GroupCode = "LR", GroupName = "Lawrencium", GroupNumber = 103, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Rutherfordium, GroupCode = "RF", GroupName = "Rutherfordium", GroupNumber = 104, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Dubnium, GroupCode = "DB", GroupName = "Dubnium", GroupNumber = 105, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Seaborgium, GroupCode = "SG", GroupName = "Seaborgium", GroupNumber = 106, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Bohrium, GroupCode = "BH", GroupName = "Bohrium", GroupNumber = 107, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Hassium, GroupCode = "HS", GroupName = "Hassium", GroupNumber = 108, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Meitnerium, GroupCode = "MT", GroupName = "Meitnerium", GroupNumber = 109, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Darmstadtium, GroupCode = "DS", GroupName = "Darmstadtium", GroupNumber = 110, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Roentgenium, GroupCode = "RG", GroupName = "Roentgenium", GroupNumber = 111, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Copernicium, GroupCode = "CN", GroupName = "Copernicium", GroupNumber = 112, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Nihonium, GroupCode = "NH", GroupName = "Nihonium", GroupNumber = 113, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Flerovium, GroupCode = "FL", GroupName = "Flerovium", GroupNumber = 114, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Moscovium, GroupCode = "MC", GroupName = "Moscovium", GroupNumber = 115, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Livermorium, GroupCode = "LV", GroupName = "Livermorium", GroupNumber = 116, PresentsSkillsAwards = false });
        groups.Add(new GroupInfo { GroupId = GroupTypes.Tennessine, GroupCode = "TS", GroupName = "Tennessine", GroupNumber = 117, PresentsSkillsAwards = false });
        // Last entry, and the table's highest GroupNumber. The constructor ends here, so these 117
        // entries are the whole table for the life of the process.
        groups.Add(new GroupInfo { GroupId = GroupTypes.Oganesson, GroupCode = "OG", GroupName = "Oganesson", GroupNumber = 118, PresentsSkillsAwards = false });
    }

    /// <summary>
    /// Finds the entry whose GroupId equals group by scanning the whole list, up to 117 comparisons
    /// per call. SingleOrDefault returns null when no entry has that GroupId, which is why the
    /// return type is nullable. It throws InvalidOperationException if two entries share it, so
    /// callers rely on the table keeping GroupId unique.
    /// </summary>
    public static GroupInfo? GetGroupInfo(GroupTypes group)
    {
        // SingleOrDefault keeps scanning after the first match to make sure there is no second
        // one. So a hit on Hydrogen still checks all remaining entries.
        return groups.SingleOrDefault(x => x.GroupId == group);
    }

    /// <summary>
    /// Finds an entry by its code, ignoring the case of the input: "he", "He" and "HE" all return
    /// Helium. An empty string or a full name such as "Helium" matches no code and returns null. A
    /// null groupCode throws when ToUpper is called on it.
    /// </summary>
    public static GroupInfo? GetGroupInfo(string groupCode)
    {
        // groupCode.ToUpper() sits inside the lambda, so it is re-evaluated for each entry the
        // scan reaches, not once per call. Equals on two strings is an ordinal, case-sensitive
        // comparison. That is why the input is upper-cased to match the upper-case stored codes.
        // x.GroupCode is declared nullable, but every entry in the table sets it, so the Equals
        // call here always has a non-null target.
        return groups.SingleOrDefault(x => x.GroupCode.Equals(groupCode.ToUpper()));
    }
}
