/*
 * Plain mutable record of one group's code, display name, enum identifier, number and skills-award
 * flag, as stored in GroupManager's table.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;

namespace RALVIDOR.GameSpecific.S2021.AtHome;

public class GroupInfo
{
    public string? GroupCode { get; set; }
    public string? GroupName { get; set; }
    public GroupTypes GroupId { get; set; }
    public int GroupNumber { get; set; }
    public bool PresentsSkillsAwards { get; set; }
}
