/*
 * Represents one scheduled match slot for an event. The base carries the columns, and the local
 * and cloud subclasses add navigations to stations and matches, the cloud one also to its event.
 * Both constructors create empty collections, so a new detail can take stations and matches
 * without a null check.
 */
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace RALVIDOR.DataModel.TablesV1
{
    public class ScheduleDetailBase
    {
        //Public Properties
        public Guid RALVIDORScheduleDetailId { get; set; }
        public Guid RALVIDOREventId { get; set; }
        public TournamentLevel TournamentLevel { get; set; }
        public int MatchNumber { get; set; }
        public FieldTypes FieldType { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Nullable, so a slot can be stored without a start time.
        /// </summary>
        public DateTime? StartTime { get; set; }
        /// <summary>
        /// Kept as raw bytes; no class in these files reads its contents.
        /// </summary>
        public byte[] FieldConfigurationDetails { get; set; }
        public DateTime CreatedOn { get; set; }
        public string CreatedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string ModifiedBy { get; set; }
        public byte[] RowVersion { get; set; }
    }

    public class ScheduleDetail : ScheduleDetailBase
    {
        //Initilization
        public ScheduleDetail()
        {
            // The lists are created here because the setters are private; outside code can add to
            // or remove from them but not replace them.
            Stations = new List<ScheduleStation>();
            Matches = new List<Match>();
        }
        //Virtual Properties
        public virtual ICollection<ScheduleStation> Stations { get; private set; }
        public virtual ICollection<Match> Matches { get; private set; }
    }

    public class ScheduleDetailAzure: ScheduleDetailBase
    {
        public ScheduleDetailAzure()
        {
            // Same setup as the local constructor, typed to the cloud station and match classes.
            Stations = new List<ScheduleStationAzure>();
            Matches = new List<MatchAzure>();
        }
        public virtual ICollection<ScheduleStationAzure> Stations { get; private set; }
        public virtual FIRSTEventAzure FIRSTEvent { get; set; }
        public virtual ICollection<MatchAzure> Matches { get; private set; }
    }
}
