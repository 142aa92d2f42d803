using RALVIDOR.Common.Base.Enums;

using System;


namespace RALVIDOR.DataModel.TablesV1
{
    /// <summary>
    /// One alliance station in a scheduled match. RALVIDORTeamId is nullable, so a station row can exist
    /// with no team assigned to it.
    /// </summary>
    public abstract class ScheduleStationBase
    {
        //Public Properties
        public Guid RALVIDORScheduleDetailId { get; set; }
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public Guid? RALVIDORTeamId { get; set; }
        public bool IsSurrogate { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
    }

    public class ScheduleStation : ScheduleStationBase
    {
        //Virtual Properties
        public virtual ScheduleDetail ScheduleDetail { get; set; }
        public virtual EventParticipant EventParticipant { get; set; }
    }

    public class ScheduleStationAzure : ScheduleStationBase
    {
        public virtual ScheduleDetailAzure ScheduleDetail { get; set; }
        public virtual EventParticipantAzure EventParticipant { get; set; }
    }
}
