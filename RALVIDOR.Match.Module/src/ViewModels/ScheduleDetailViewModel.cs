/*
 * Represents one scheduled match row: tournament level, event id, start time, description, day,
 * field, match number, three blue and three red team numbers, final scores and status. Every
 * public property raises change notification through SetProperty, which ScheduleViewModel relies
 * on when it listens to the selected row's PropertyChanged. Nullable types let a row exist before
 * its teams, time, field or scores are known.
 */
using RALVIDOR.Common.Base.Enums;
using Prism.Mvvm;
using System;

namespace RALVIDOR.Match.Module.ViewModels
{
    public class ScheduleDetailViewModel : BindableBase
    {
        /// <summary>
        /// Each new instance gets a fresh id, so rows built without an explicit id are still
        /// distinct; assigning ScheduleDetailId replaces it.
        /// </summary>
        private Guid scheduleDetailId = System.Guid.NewGuid();

        public Guid ScheduleDetailId { get => scheduleDetailId; set => SetProperty(ref scheduleDetailId, value); }

        private TournamentLevel tournamentLevel;
        public TournamentLevel TournamentLevel { get => tournamentLevel; set => SetProperty(ref tournamentLevel, value); }

        private Guid ralvidorEventId;
        public Guid RALVIDOREventId { get => ralvidorEventId; set => SetProperty(ref ralvidorEventId, value); }

        private DateTime? startTime;
        public DateTime? StartTime { get => startTime; set => SetProperty(ref startTime, value); }

        private string description;
        public string Description { get => description; set => SetProperty(ref description, value); }

        private int? dayNumber;
        public int? DayNumber { get => dayNumber; set => SetProperty(ref dayNumber, value); }

        private FieldTypes? field;
        /// <summary>
        /// FieldType is backed by fieldType, declared at the end of the class.
        /// </summary>
        public FieldTypes? FieldType { get => fieldType; set => SetProperty(ref fieldType, value); }

        private int matchNumber;
        public int MatchNumber { get => matchNumber; set => SetProperty(ref matchNumber, value); }

        private int? teamNumberBlue2;
        /// <summary>
        /// Some backing fields sit below the property that uses them; declaration order does not
        /// affect member access in C#.
        /// </summary>
        public int? TeamNumberBlue1 { get => teamNumberBlue1; set => SetProperty(ref teamNumberBlue1, value); }
        public int? TeamNumberBlue2 { get => teamNumberBlue2; set => SetProperty(ref teamNumberBlue2, value); }

        private int? teamNumberBlue1;
        public int? TeamNumberBlue3 { get => teamNumberBlue3; set => SetProperty(ref teamNumberBlue3, value); }
        private int? teamNumberBlue3;

        private int? teamNumberRed1;
        public int? TeamNumberRed1 { get => teamNumberRed1; set => SetProperty(ref teamNumberRed1, value); }
        public int? TeamNumberRed2 { get => teamNumberRed2; set => SetProperty(ref teamNumberRed2, value); }

        private int? teamNumberRed2;
        public int? TeamNumberRed3 { get => teamNumberRed3; set => SetProperty(ref teamNumberRed3, value); }
        private int? teamNumberRed3;

        private int? finalScoreBlue;
        /// <summary>
        /// Null scores stay distinct from 0, so an unset result is not shown as zero.
        /// </summary>
        public int? FinalScoreBlue { get => finalScoreBlue; set => SetProperty(ref finalScoreBlue, value); }

        private int? finalScoreRed;
        public int? FinalScoreRed { get => finalScoreRed; set => SetProperty(ref finalScoreRed, value); }

        private MatchStatusTypes matchStatus;

        public MatchStatusTypes MatchStatus { get => matchStatus; set => SetProperty(ref matchStatus, value); }


        private FieldTypes? fieldType;
    }
}
