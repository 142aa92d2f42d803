/*
 * Extends the table award-assignment record with one extra script string.
 */
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models
{
    public class AwardAssignmentWithScript : AwardAssignmentAzure
    {
        public string Script { get; set; }
    }
}
