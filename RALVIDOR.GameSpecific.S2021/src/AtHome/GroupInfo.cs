/*
 * Plain data holder describing one group by its enum id, code, name and number, plus a flag for
 * whether it presents skills awards.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;

namespace RALVIDOR.GameSpecific.S2021.AtHome
{
    public class GroupInfo
    {
        /// <summary>
        /// Unique group id
        /// </summary>
        public GroupTypes GroupId { get; set; }
        
        public string GroupCode { get; set; }

        public string GroupName { get; set; }
        
        public int GroupNumber { get; set; }

        public bool PresentsSkillsAwards { get; set; }
    }
}
