/*
 * Carries one award row joined with its assigned team and person details as a flat set of settable
 * properties; it holds no logic, so keeping the ids and copied names consistent is left to the
 * code that fills it.
 */
using System;

using RALVIDOR.Common.Base.Enums;
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Common.Contract
{
    /// <summary>
    /// An award with a team DAL class supplemented with Award.
    /// </summary>
    public class AwardAssignmentsEventWizard
    {
        public Guid RALVIDOREventId { get; set; }

        public Guid RALVIDORAwardId { get; set; }

        /// <summary>
        /// Nullable, so an award row can exist with no team linked; TeamNumber is nullable
        /// alongside it.
        /// </summary>
        public Guid? RALVIDORTeamId { get; set; }

        public AwardType Type { get; set; }

        public AwardDayType Day { get; set; }

        public int DisplayOrder { get; set; }

        public bool IsPublic { get; set; }

        public bool CMPQualifying { get; set; }

        public bool AllowManualEntry { get; set; }

        public bool ReceivedFromJudges { get; set; }

        public bool ReleasedToScorekeeper { get; set; }

        public string AwardName { get; set; }

        public int Series { get; set; }

        public int? TeamNumber { get; set; }

        public string TeamName { get; set; }

        public string PersonFirstName { get; set; }

        public string PersonLastName { get; set; }

        public string Script { get; set; }
    }
}
