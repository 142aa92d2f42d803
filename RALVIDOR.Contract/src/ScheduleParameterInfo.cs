/*
 * Holds the settings for generating a schedule: a start date, a day count and the list of
 * individual days. NumberOfDays and Days are kept in step only when UpdateDayParameters is called.
 * That method trims days from the end or appends new days with default times, so it should run
 * after NumberOfDays changes and before the day list is read. GetTotalMinutes and
 * GetMatchCountForEachDay then split an expected match count across the days in proportion to each
 * day's minutes. Each property setter raises the inherited change notifications only when the
 * value really changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ComponentModel;
namespace RALVIDOR.Contract
{
    #region Data Contracts


    /// <summary>
    /// This class defines the schedule parameters
    /// </summary>
    [DataContract]
    public class ScheduleParameterInfo : Info
    {
        #region Members
        DateTime _startDate; 
        /// <summary>
        /// Starts at one day, so calling UpdateDayParameters on a new instance appends a single
        /// full day to the initially empty Days collection.
        /// </summary>
        int _numberOfDays = 1;
        /// <summary>
        /// The Days setter accepts null, and only UpdateDayParameters recreates the collection.
        /// GetTotalMinutes, SetTime and GetMatchCountForEachDay use foreach on Days directly, so
        /// they need a non-null collection.
        /// </summary>
        ObservableCollection<ScheduleDayInfo> _daysOfSchedule = new ObservableCollection<ScheduleDayInfo>();
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of the ScheduleParameterInfo
        /// </summary>
        public ScheduleParameterInfo()
        {

        }
        #endregion

        #region Properties
        /// <summary>
        /// This gets or sets the start date for the schedule generator
        /// </summary>
        [DataMember()]
        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                // Equal values are ignored. Otherwise SendPropertyChanging is raised before the
                // field is overwritten, and SendPropertyChanged follows with the property name.
                if (_startDate != value)
                {
                    SendPropertyChanging();
                    _startDate = value;
                    SendPropertyChanged("StartDate");
                }
            }
        }

        /// <summary>
        /// This gets or sets the number of days
        /// </summary>
        [DataMember()]
        public int NumberOfDays
        {
            get
            {
                return _numberOfDays;
            }
            set
            {
                if (_numberOfDays != value)
                {
                    SendPropertyChanging();
                    _numberOfDays = value;
                    SendPropertyChanged("NumberOfDays");
                }
            }
        }

        /// <summary>
        /// This gets or sets the individual days
        /// </summary>
        [DataMember()]
        public ObservableCollection<ScheduleDayInfo> Days
        {
            get
            {
                return _daysOfSchedule;
            }
            set
            {
                // The check compares references, so assigning a different collection always
                // notifies. Edits inside the collection are reported by the ObservableCollection
                // itself, not by this property.
                if (_daysOfSchedule != value)
                {
                    SendPropertyChanging();
                    _daysOfSchedule = value;
                    SendPropertyChanged("Days");
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// This returns the total minutes of all days
        /// </summary>
        public int GetTotalMinutes()
        {
            // Each day computes its own minutes; an empty Days gives 0.
            int totalMinutes = 0;

            foreach(ScheduleDayInfo day in Days)
            {
                totalMinutes += day.GetTotalMinutes();
            }

            return totalMinutes;
        }

        /// <summary>
        /// This updates the day fields based on the number of days
        /// </summary>
        public void UpdateDayParameters()
        {
            // Nothing happens when the count already matches. Existing days are never rebuilt:
            // going from 2 to 3 days keeps day 2 as the short day and appends a short day 3.
            if (Days == null || _numberOfDays != Days.Count)
            {
                if (Days == null)
                {
                    Days = new ObservableCollection<ScheduleDayInfo>();
                }

                // Removes from the end down to position _numberOfDays, so the first days keep
                // their settings; a zero or negative count removes every day.
                if (Days.Count() > _numberOfDays)
                {
                    //Remove extra days
                    for (int indx = Days.Count - 1; indx > (_numberOfDays - 1); indx--)
                    {
                        Days.RemoveAt(indx);
                    }
                }
                if (_numberOfDays > Days.Count)
                {
                    // Appends only when Count < indx + 1. Each new day goes to the end, so it
                    // lands at position indx and gets the 1-based Index indx + 1.
                    for (int indx = 0; indx < _numberOfDays; indx++)
                    {
                        if (Days.Count < indx + 1)
                        {
                            ScheduleDayInfo day = new ScheduleDayInfo();
                            day.Index = indx + 1;
                            // Defaults depend on the current _numberOfDays. Day 1 is always 9:30
                            // to 18:00 with a noon lunch. The last day of a 2- or 3-day schedule
                            // runs 9:30 to 11:00 with no lunch, and day 2 of three is a full day.
                            // In all other cases a day keeps whatever the ScheduleDayInfo
                            // constructor gives it, apart from Index and Description.
                            if (day.Index == 1)
                            {
                                day.StartTime = new TimeSpan(9, 30, 0);
                                day.EndTime = new TimeSpan(18, 00, 0);
                                day.IncludesLunch = true;
                                day.LunchStart = new TimeSpan(12, 00, 0);
                                day.LunchLengthInMinutes = 60;
                                // Receives the same 60 minutes just stored in
                                // LunchLengthInMinutes.
                                day.SetSelectedLunchLength(day.LunchLengthInMinutes);
                            }
                            if (_numberOfDays == 2 && day.Index == 2)
                            {
                                day.StartTime = new TimeSpan(9, 30, 0);
                                day.EndTime = new TimeSpan(11, 00, 0);
                                day.IncludesLunch = false;
                                day.LunchStart = new TimeSpan(12, 00, 0);
                                day.LunchLengthInMinutes = 60;
                                day.SetSelectedLunchLength(day.LunchLengthInMinutes);
                            }
                            if (_numberOfDays == 3)
                            {
                                if (day.Index == 2)
                                {
                                    day.StartTime = new TimeSpan(9, 30, 0);
                                    day.EndTime = new TimeSpan(18, 00, 0);
                                    day.IncludesLunch = true;
                                    day.LunchStart = new TimeSpan(12, 00, 0);
                                    day.LunchLengthInMinutes = 60;
                                    day.SetSelectedLunchLength(day.LunchLengthInMinutes);
                                }
                                if (day.Index == 3)
                                {
                                    day.StartTime = new TimeSpan(9, 30, 0);
                                    day.EndTime = new TimeSpan(11, 00, 0);
                                    day.IncludesLunch = false;
                                    day.LunchStart = new TimeSpan(12, 00, 0);
                                    day.LunchLengthInMinutes = 60;
                                    day.SetSelectedLunchLength(day.LunchLengthInMinutes);
                                }
                            }
                            day.Description = "Day " + day.Index.ToString() + " of Qualifications";
                            Days.Add(day);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method sets the time for a specified day.
        /// </summary>
        public void SetTime(int index, int whichTime, TimeSpan time)
        {
            // Only the first day whose Index matches is changed. whichTime 1 sets the start, 2 the
            // end, 3 the lunch start and 4 the lunch end. Any other code, or an index with no
            // matching day, leaves everything unchanged.
            foreach (ScheduleDayInfo day in Days)
            {
                if (day.Index == index)
                {
                    switch (whichTime)
                    {
                        case 1:
                            day.StartTime = time;
                            break;
                        case 2:
                            day.EndTime = time;
                            break;
                        case 3:
                            day.LunchStart = time;
                            break;
                        case 4:
                            day.LunchEnd = time;
                            break;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// This calculates the number of matches for each day
        /// </summary>
        public List<int> GetMatchCountForEachDay(int expectedMatchCount)
        {
            int totalMatch = 0;
            List<int> count = new List<int>();
            List<decimal> percentTimeForDay = new List<decimal>();

            foreach (ScheduleDayInfo day in Days)
            {
                // Each day's share of the total minutes. The total is recomputed on every pass,
                // and a total of zero makes the decimal division throw DivideByZeroException.
                decimal percent = Convert.ToDecimal(day.GetTotalMinutes()) / Convert.ToDecimal(GetTotalMinutes());

                //Artificially lower the % to prevent the weird scenario
                if (percent > 1.0M)
                {
                    // A share above 1 is replaced by its reciprocal, so 1.25 becomes 0.8.
                    percent = 1.0M/percent;
                }
                percentTimeForDay.Add(percent);
                // Truncates toward zero. With 100 matches and days of 450, 450 and 90 minutes
                // (total 990), the days get 45, 45 and 9.
                int matchesPerDay = Convert.ToInt32(Math.Truncate(Convert.ToDecimal(expectedMatchCount) * percent));
                count.Add(matchesPerDay);
                totalMatch += matchesPerDay;
            }

            // Truncation can leave the sum short. In the example above the sum is 99, so the
            // single extra match goes to the last day, giving 45, 45 and 10.
            if (totalMatch != expectedMatchCount)
            {
                int extraMatchesNeeded = expectedMatchCount - totalMatch;

                // Only shortfalls of 1, 2 or 3 are redistributed, always onto the last two days.
                // Any other difference is left as is. The 2 and 3 cases index count.Count - 2, so
                // they need at least two days or List throws ArgumentOutOfRangeException.
                if(extraMatchesNeeded == 1)
                {
                    count[count.Count - 1] = count[count.Count - 1] + extraMatchesNeeded;
                }

                if (extraMatchesNeeded == 2)
                {
                    count[count.Count - 2] = count[count.Count - 2] + 1;
                    count[count.Count - 1] = count[count.Count - 1] + 1;
                }

                if (extraMatchesNeeded == 3)
                {
                    count[count.Count - 2] = count[count.Count - 2] + 2;
                    count[count.Count - 1] = count[count.Count - 1] + 1;
                }
            }

            return count;
        }
        #endregion
    }
    #endregion
}
