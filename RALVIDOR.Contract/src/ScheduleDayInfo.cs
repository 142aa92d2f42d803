/*
 * Describes one scheduled day as start and end times with an optional lunch window, and converts
 * the day to a count of minutes. LunchEnd is kept derived: setting LunchStart or
 * LunchLengthInMinutes recomputes it as start plus length. After deserialization, the length is
 * rebuilt from the restored start and end instead. A flag set by the serialization callbacks stops
 * LunchStart's recalculation while members are being restored. The constructor fills a fixed list
 * of lunch-length choices from 5 to 60 minutes, and SetSelectedLunchLength picks one of them by
 * Id.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class ScheduleDayInfo : Info
    {
        private int _index;                 //position in list of ScheduleDays (0 - based index)
        private TimeSpan _start;            //start time
        private TimeSpan _end;              //end time
        private bool _includesLunch;        //day includes lunch
        private TimeSpan _lunchStart;       //lunch start time
        private TimeSpan _lunchEnd;         //lunch end time
        /// <summary>
        /// Not a data member; the OnDeserialized callback rebuilds it from _lunchEnd minus
        /// _lunchStart.
        /// </summary>
        private int _lunchLengthInMinutes;  //length of lunch in minutes
        ObservableCollection<TimeIncrementInfo> _timeIncrements;    //time increments (5 to 60 mins in 5 minute steps)
        /// <summary>
        /// Not serialized either. It is set only through SelectedLunchLength or
        /// SetSelectedLunchLength and does not itself change LunchLengthInMinutes.
        /// </summary>
        private TimeIncrementInfo _selectedLunchLength;   //time increment currently selected.
        private string _description;
        private bool _deserializing;        //true while the serializer restores members

        #region Member Properties 

        /// <summary>
        /// Adds twelve entries, with Ids 5 through 60 in steps of 5, each Id equal to its length in
        /// minutes and appearing once, so SetSelectedLunchLength can match at most one entry.
        /// </summary>
        public ScheduleDayInfo()
        {
            _timeIncrements = new ObservableCollection<TimeIncrementInfo>();
            _timeIncrements.Add(new TimeIncrementInfo { Id = 5, Description = "5 Mins" });
            _timeIncrements.Add(new TimeIncrementInfo { Id = 10, Description = "10 Mins" });
            _timeIncrements.Add(new TimeIncrementInfo { Id = 15, Description = "15 Mins" });
            _timeIncrements.Add(new TimeIncrementInfo { Id = 20, Description = "20 Mins" });
            _timeIncrements.Add(new TimeIncrementInfo { Id = 25, Description = "25 Mins" });
            _timeIncrements.Add(new TimeIncrementInfo { Id = 30, Description = "30 Mins" });
            _timeIncrements.Add(new TimeIncrementInfo { Id = 35, Description = "35 Mins" });
            _timeIncrements.Add(new TimeIncrementInfo { Id = 40, Description = "40 Mins" });
            _timeIncrements.Add(new TimeIncrementInfo { Id = 45, Description = "45 Mins" });
            _timeIncrements.Add(new TimeIncrementInfo { Id = 50, Description = "50 Mins" });
            _timeIncrements.Add(new TimeIncrementInfo { Id = 55, Description = "55 Mins" });
            _timeIncrements.Add(new TimeIncrementInfo { Id = 60, Description = "60 Mins" });
        }

        [DataMember()]
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                if (_index != value)
                {
                    SendPropertyChanging();
                    _index = value;
                    SendPropertyChanged("Index");
                }
            }
        }

        [DataMember()]
        public TimeSpan StartTime
        {
            get
            {
                return _start;
            }
            set
            {
                if (_start != value)
                {
                    SendPropertyChanging();
                    _start = value;
                    SendPropertyChanged("StartTime");
                }
            }
        }

        [DataMember()]
        public TimeSpan EndTime
        {
            get
            {
                return _end;
            }
            set
            {
                if (_end != value)
                {
                    SendPropertyChanging();
                    _end = value;
                    SendPropertyChanged("EndTime");
                }
            }
        }

        [DataMember()]
        public bool IncludesLunch
        {
            get
            {
                return _includesLunch;
            }
            set
            {
                if (_includesLunch != value)
                {
                    SendPropertyChanging();
                    _includesLunch = value;
                    SendPropertyChanged("IncludesLunch");
                }
            }
        }

        [DataMember()]
        public TimeSpan LunchStart
        {
            get
            {
                return _lunchStart;
            }
            set
            {
                if (_lunchStart != value)
                {
                    SendPropertyChanging();
                    _lunchStart = value;
                    // Skips the recalculation while members are being restored. The length field
                    // is not serialized and is rebuilt only after all members are in, so computing
                    // LunchEnd now would replace the restored value with LunchStart plus a length
                    // not yet derived.
                    if (!_deserializing)
                    {
                        // Outside deserialization, LunchEnd follows the new start: with a length
                        // of 30, setting LunchStart to 12:00 gives a LunchEnd of 12:30. If
                        // LunchEnd changes, its own changing and changed events fire before
                        // LunchStart's changed event.
                        CalculateLunchEndTime();
                    }
                    SendPropertyChanged("LunchStart");
                }
            }
        }

        [DataMember()]
        public TimeSpan LunchEnd
        {
            get
            {
                return _lunchEnd;
            }
            set
            {
                if (_lunchEnd != value)
                {
                    SendPropertyChanging();
                    // Storing LunchEnd directly does not update LunchLengthInMinutes, so the two
                    // can disagree until LunchStart or LunchLengthInMinutes is set or the object
                    // is deserialized.
                    _lunchEnd = value;
                    SendPropertyChanged("LunchEnd");
                }
            }
        }


        #endregion // Member Properties

        [DataMember()]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    SendPropertyChanging();
                    _description = value;
                    SendPropertyChanged("Description");
                }
            }
        }

        #region Public Properties

        /// <summary>
        /// Not a data member, so the selection is not carried through serialization and has to be
        /// set again, for example through SetSelectedLunchLength.
        /// </summary>
        public TimeIncrementInfo SelectedLunchLength
        {
            get
            {
                return _selectedLunchLength;
            }
            set
            {
                if (_selectedLunchLength != value)
                {
                    SendPropertyChanging();
                    _selectedLunchLength = value;
                    SendPropertyChanged("SelectedLunchLength");
                }
            }
        }

        /// <summary>
        /// Only a getter, so callers cannot replace the list, but they can still add or remove
        /// items in it.
        /// </summary>
        public ObservableCollection<TimeIncrementInfo> TimeIncrements
        {
            get
            {
                return _timeIncrements;
            }
        }
        #endregion //Public Properties

        #region Public Methods

        public void SetSelectedLunchLength(int id)
        {
            // A linear scan that stops at the first matching Id: Id 30 selects the "30 Mins"
            // entry. An Id not in the list, such as 7, leaves the current selection unchanged.
            foreach (TimeIncrementInfo increment in TimeIncrements)
            {
                if(increment.Id == id)
                {
                    SelectedLunchLength = increment;
                    break;
                }
            }
        }

        /// <summary>
        /// Computes end minus start, less the lunch span when IncludesLunch is true. For example,
        /// 08:00 to 17:00 with lunch from 12:00 to 12:30 gives 540 - 30 = 510.
        /// </summary>
        public int GetTotalMinutes()
        {
            TimeSpan count = new TimeSpan();
            count = count.Add(EndTime - StartTime);
            if(IncludesLunch)
            {
                count = count.Subtract(LunchEnd - LunchStart);
            }
            // The cast truncates toward zero, so 90.5 minutes becomes 90, and an end earlier than
            // the start yields a negative count.
            return (int)count.TotalMinutes;
        }

        #endregion //Public Methods
        public int LunchLengthInMinutes
        {
            get
            {
                return _lunchLengthInMinutes;
            }
            set
            {
                if (_lunchLengthInMinutes != value)
                {
                    SendPropertyChanging();
                    _lunchLengthInMinutes = value;
                    // Every length change moves LunchEnd: with LunchStart at 12:00, setting 45
                    // gives 12:45. The TimeSpan constructor normalizes minutes above 59, so 90
                    // gives 13:30.
                    CalculateLunchEndTime();
                    SendPropertyChanged("LunchLengthInMinutes");
                }
            }
        }
        #region Private Methods

        private void CalculateLunchEndTime()
        {
            LunchEnd = LunchStart.Add(new TimeSpan(0, LunchLengthInMinutes, 0));
        }

        [OnDeserializing]
        private void OnDeserializingDay(StreamingContext context)
        {
            // Runs before any member is restored, so the LunchStart setter sees the flag as true
            // for the whole restore.
            _deserializing = true;
        }

        [OnDeserialized]
        private void OnDeserializedDay(StreamingContext context)
        {
            _deserializing = false;
            // Clears the flag, then derives the length from the restored window: 12:00 to 12:45
            // gives 45. The cast drops fractions of a minute, and a LunchEnd earlier than
            // LunchStart gives a negative length.
            _lunchLengthInMinutes = (int)(_lunchEnd - _lunchStart).TotalMinutes;
        }
        #endregion //Private Methods		

    }
}
