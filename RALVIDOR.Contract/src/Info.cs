/*
 * Base for the tracked data records: it keeps created and modified stamps, new, dirty and deleted
 * flags, and a table of each property's first value before editing. Derived setters call
 * SendPropertyChanging, then SaveOriginalValue with the old value, then SendPropertyChanged, which
 * marks the record dirty and stamps Modified. Restore writes the saved values back through
 * reflection, and MarkClean discards them. Two flags suppress tracking: one set by the serializer
 * callbacks during deserialization, one set by Restore while it rewrites properties. It also
 * generates the comb id strings its subclasses use.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class Info : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private bool _deserializing;
        private bool _ignoreSaveOriginalValue;
        protected DateTime _modified = new DateTime(1900, 1, 1);
        protected string _modifiedBy;
        protected DateTime _created = new DateTime(1900, 1, 1);
        protected string _createdBy;
        private bool _new = true;
        private bool _dirty = false;
        private bool _deleted = false;
        /// <summary>
        /// Created on first use by SaveOriginalValue; null means nothing has been recorded, and
        /// MarkClean and Restore clear it rather than drop it.
        /// </summary>
        private Hashtable _originalValues;

        public Info()
        {
            // Overrides the 1900-01-01 field defaults so a freshly constructed record starts with
            // Created and Modified equal to the construction time.
            _created = DateTime.Now;
            _modified = _created;
        }

        [DataMember]
        public DateTime Modified
        {
            get { return _modified; }
            set
            {
                if (_modified != value)
                {
                    SendPropertyChanging();
                    _modified = value;
                    SendPropertyChanged("Modified");
                    // Assigned again because SendPropertyChanged, outside deserialization and
                    // Restore, overwrites _modified with the current time; without this second
                    // write an explicit Modified value would be lost. PropertyChanged handlers
                    // still see the current time.
                    _modified = value;
                }
            }
        }

        [DataMember]
        public string ModifiedBy
        {
            get { return _modifiedBy; }
            set
            {
                if (_modifiedBy != value)
                {
                    SendPropertyChanging();
                    _modifiedBy = value;
                    SendPropertyChanged("ModifiedBy");
                }
            }
        }

        [DataMember]
        public DateTime Created
        {
            get { return _created; }
            set
            {
                if (_created != value)
                {
                    SendPropertyChanging();
                    _created = value;
                    SendPropertyChanged("Created");
                }
            }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return _createdBy; }
            set
            {
                if (_createdBy != value)
                {
                    SendPropertyChanging();
                    _createdBy = value;
                    SendPropertyChanged("CreatedBy");
                }
            }
        }

        [DataMember]
        public virtual bool IsDirty
        {
            get { return _dirty; }
            set
            {
                if (_dirty != value)
                {
                    SendPropertyChanging();
                    _dirty = value;
                    SendPropertyChanged("IsDirty");
                    // Needed because SendPropertyChanged calls MarkDirty, which forces _dirty to
                    // true; setting IsDirty to false would otherwise leave the record still dirty.
                    _dirty = value;
                }
            }
        }

        [DataMember]
        public bool IsNew
        {
            get { return _new; }
            set
            {
                if (_new != value)
                {
                    SendPropertyChanging();
                    _new = value;
                    SendPropertyChanged("IsNew");
                }
            }
        }

        [DataMember]
        public virtual bool IsDeleted
        {
            get { return _deleted; }
            set
            {
                if (_deleted != value)
                {
                    SendPropertyChanging();
                    _deleted = value;
                    SendPropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// Resets the flags and forgets saved originals directly, without raising change events, so
        /// bound views are not told that IsDirty or IsNew changed.
        /// </summary>
        public virtual void MarkClean()
        {
            _dirty = false;
            _new = false;
            _deleted = false;
            if (_originalValues != null)
            {
                _originalValues.Clear();
            }
        }

        public virtual void MarkDirty()
        {
            _dirty = true;
        }

        public virtual void MarkDeleted()
        {
            _dirty = true;
            _deleted = true;
        }

        public virtual void MarkNew()
        {
            _dirty = true;
            _deleted = false;
            _new = true;
        }

        /// <summary>
        /// Records only the first old value per property until the table is cleared, so repeated
        /// edits still restore to the pre-edit value. The first property recorded also saves the
        /// prior Modified under the key "Modified" and stamps Modified with local time, letting
        /// Restore put the timestamp back as well.
        /// </summary>
        public void SaveOriginalValue(string propertyName, object obj)
        {
            // Skipped while deserializing, so incoming values are not mistaken for edits, and
            // while Restore writes originals back, so the restore does not record itself.
            if (_deserializing || _ignoreSaveOriginalValue)
                return;

            if (_originalValues == null)
            {
                _originalValues = new Hashtable();
            }

            if (!_originalValues.ContainsKey(propertyName))
            {
                _originalValues.Add(propertyName, obj);
                if (!_originalValues.ContainsKey("Modified"))
                {
                    _originalValues.Add("Modified", _modified);
                    _modified = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Worked example: a clean record with EventId 0 and Modified T0 gets EventId 5 and then 7.
        /// The table then holds EventId 0 and Modified T0, and Restore writes both back through
        /// their setters, clears the table and clears IsDirty. A record still flagged new stays
        /// dirty, and a deleted one is undeleted.
        /// </summary>
        public virtual void Restore()
        {
            if (!_dirty)
                return;

            _ignoreSaveOriginalValue = true;

            System.Reflection.PropertyInfo[] properties = this.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo property in properties)
            {
                if (property.CanWrite && _originalValues != null && _originalValues.ContainsKey(property.Name))
                {
                    property.SetValue(this, _originalValues[property.Name], null);
                }
            }
            if (_originalValues != null)
                _originalValues.Clear();
            if (!_new && IsDirty)
                IsDirty = false;

            if (_deleted)
                IsDeleted = false;

            _ignoreSaveOriginalValue = false;
        }

        #region INotifyPropertyChanging and INotifyPropertyChanged Implementation

        private PropertyChangingEventHandler evPropertyChanging;
        private PropertyChangedEventHandler evPropertyChanged;
        /// <summary>
        /// Shared by every instance, so PropertyChanging handlers receive an empty property name
        /// and cannot tell which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        /// <summary>
        /// Occurs when a property value is changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            add  { evPropertyChanging += value;  }
            remove { evPropertyChanging -= value; }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { evPropertyChanged += value; }
            remove { evPropertyChanged -= value; }
        }

        /// <summary>
        /// Raises the PropertyChanging event
        /// </summary>
        protected virtual void SendPropertyChanging()
        {

            if ((evPropertyChanging != null))
            {
                evPropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Raises the PropertyChanged event
        /// </summary>
        /// <param name="propertyName">The name of the property that the event is being raised for</param>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            // Skipped during deserialization so received records don't look edited. Otherwise,
            // outside Restore, every change marks the record dirty and stamps Modified with local time.
            if (!_deserializing)
            {
                if (!_ignoreSaveOriginalValue)
                {
                    MarkDirty();
                    _modified = DateTime.Now;
                }
                if ((evPropertyChanged != null))
                {
                    evPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Serializer callbacks bracket deserialization; while the flag is set, setters run by the
        /// serializer neither save originals, mark the record dirty nor raise PropertyChanged.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            _deserializing = true;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            _deserializing = false;
        }

        #endregion

        #region Protected Properties
        protected Hashtable OriginalValues
        {
            get { return _originalValues; }
            set { _originalValues = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Clamps dates to 1900-01-01 at the earliest; DateTime.MinValue becomes 1900-01-01, and
        /// later dates pass through unchanged.
        /// </summary>
        public static DateTime GetValidDate(DateTime date)
        {
            DateTime minDate = new DateTime(1900, 1, 1);
            if (date < minDate)
            {
                return minDate;
            }

            return date;
        }

        public static string NewId()
        {
            return NewComb().ToString();
        }
        #endregion

        #region Private Methods

        private static Guid NewComb()
        {
            // Get byte array of new Guid
            byte[] guidArray = System.Guid.NewGuid().ToByteArray();
            // Set the start of minDate, no special significance
            DateTime baseDate = new DateTime(1900, 1, 1);
            // Get current date and time
            DateTime now = DateTime.Now;

            // Get days and milliseconds which will be used to build the byte string 
            TimeSpan days = new TimeSpan(now.Ticks - baseDate.Ticks);
            TimeSpan timeOfDay = new TimeSpan(now.Ticks - new DateTime(now.Year, now.Month, now.Day).Ticks);

            // Convert to a byte array 
            // Note that SQL Server is accurate to 1/300th of a second so we divide by 3.333333
            byte[] daysByteArray = BitConverter.GetBytes(days.Days);
            // Converts milliseconds into 1/300-second units: 1000 ms / 3.333333 is about
            // 300.00003, truncated to 300. A whole day is about 25.9 million units, which fits in
            // the four bytes kept.
            byte[] timeByteArray = BitConverter.GetBytes((long)(timeOfDay.TotalMilliseconds / 3.333333));

            // Reverse the bytes to match SQL Servers ordering 
            Array.Reverse(daysByteArray);
            Array.Reverse(timeByteArray);

            // Copy the bytes into the guid 
            Array.Copy(daysByteArray, daysByteArray.Length - 2, guidArray, guidArray.Length - 6, 2);
            // On a little-endian host the reversed arrays are big-endian, so these copies
            // overwrite the last six bytes of the random Guid with the low 16 bits of the day
            // count and the low 32 bits of the time units, leaving the first ten bytes random.
            Array.Copy(timeByteArray, timeByteArray.Length - 4, guidArray, guidArray.Length - 4, 4);

            return new Guid(guidArray);
        }

        /// <summary>
        /// Reads the date encoded in a comb Guid.
        /// </summary>
        private static DateTime GetDateFromComb(Guid guid)
        {
            DateTime baseDate = new DateTime(1900, 1, 1);
            byte[] daysArray = new byte[4];
            byte[] timeArray = new byte[4];

            byte[] guidArray = guid.ToByteArray();
            // Reads the same six bytes NewComb wrote; the two day bytes go into the upper half of
            // a four-byte array so that after reversing they form the low bytes of an int, for
            // example day bytes 00 01 give 1.
            Array.Copy(guidArray, guidArray.Length - 6, daysArray, 2, 2);
            Array.Copy(guidArray, guidArray.Length - 4, timeArray, 0, 4);
            Array.Reverse(daysArray);
            Array.Reverse(timeArray);
            int days = BitConverter.ToInt32(daysArray, 0);
            int tickCount = BitConverter.ToInt32(timeArray, 0);

            DateTime date = baseDate.AddDays(days);
            // Multiplying by 3.333333 turns 1/300-second units back into milliseconds, so 300
            // units give about 1000 ms.
            date = date.AddMilliseconds((double)tickCount * 3.333333);
            return date;
        }
        #endregion
    }
}
