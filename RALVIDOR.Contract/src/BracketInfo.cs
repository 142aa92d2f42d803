/*
 * Holds a bracket as 42 int slots: four quarterfinal matches, two semifinal matches and one final,
 * each with three Red and three Blue positions. Each slot is a private field behind a [DataMember]
 * property, and every setter follows the same pattern. If the value differs, it calls
 * SendPropertyChanging, passes the old value to SaveOriginalValue under the property's name,
 * stores the new value, and then calls SendPropertyChanged with that same name. The slots are
 * independent: nothing here copies a value from one round to the next or checks one slot against
 * another.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract {
	/// <summary>
	/// Derives from Info, which supplies SendPropertyChanging, SaveOriginalValue and
	/// SendPropertyChanged. These are the only calls the setters make besides storing their field.
	/// </summary>
	public class BracketInfo :  Info
	{
		#region Member Variables

		/// <summary>
		/// Each slot is a plain int that starts at 0, so a slot no setter has touched reads as 0;
		/// there is no separate empty marker. The six fields of a match run Red1, Red2, Red3, then
		/// Blue1, Blue2, Blue3, and the four quarterfinal matches use 24 fields.
		/// </summary>
		private int _qtrFinal1Red1;
		private int _qtrFinal1Red2;
		private int _qtrFinal1Red3;
		private int _qtrFinal1Blue1;
		private int _qtrFinal1Blue2;
		private int _qtrFinal1Blue3;
		/// <summary>
		/// Second quarterfinal match, in the same six-slot order as the first.
		/// </summary>
		private int _qtrFinal2Red1;
		private int _qtrFinal2Red2;
		private int _qtrFinal2Red3;
		private int _qtrFinal2Blue1;
		private int _qtrFinal2Blue2;
		private int _qtrFinal2Blue3;
		/// <summary>
		/// Third quarterfinal match, with six more slots in the same Red-then-Blue order.
		/// </summary>
		private int _qtrFinal3Red1;
		private int _qtrFinal3Red2;
		private int _qtrFinal3Red3;
		private int _qtrFinal3Blue1;
		private int _qtrFinal3Blue2;
		private int _qtrFinal3Blue3;
		/// <summary>
		/// Fourth quarterfinal match, which completes the 24 quarterfinal fields together with the
		/// three above.
		/// </summary>
		private int _qtrFinal4Red1;
		private int _qtrFinal4Red2;
		private int _qtrFinal4Red3;
		private int _qtrFinal4Blue1;
		private int _qtrFinal4Blue2;
		private int _qtrFinal4Blue3;
		/// <summary>
		/// Semifinal fields: two matches of six slots, 12 fields in all. They are stored on their
		/// own and are not derived from the quarterfinal values.
		/// </summary>
		private int _semiFinal1Red1;
		private int _semiFinal1Red2;
		private int _semiFinal1Red3;
		private int _semiFinal1Blue1;
		private int _semiFinal1Blue2;
		private int _semiFinal1Blue3;
		/// <summary>
		/// Second semifinal match, again Red1 to Red3 followed by Blue1 to Blue3.
		/// </summary>
		private int _semiFinal2Red1;
		private int _semiFinal2Red2;
		private int _semiFinal2Red3;
		private int _semiFinal2Blue1;
		private int _semiFinal2Blue2;
		private int _semiFinal2Blue3;
		/// <summary>
		/// Final fields: one match of six slots, backing FinalRed1 through FinalBlue3. The total
		/// across all rounds is 24 + 12 + 6 = 42.
		/// </summary>
		private int _finalRed1;
		private int _finalRed2;
		private int _finalRed3;
		private int _finalBlue1;
		private int _finalBlue2;
		private int _finalBlue3;

		#endregion //Member Variables

		#region Properties

        /// <summary>
        /// [DataMember] marks the property for data-contract serialization. Each property wraps
        /// exactly one field named after it with a leading underscore, and its getter and setter
        /// touch only that field.
        /// </summary>
        [DataMember()]
		public int QtrFinal1Red1
        {
            get
            {
                // Returns the stored value as is, with no default substitution or range check, so
                // a zero or negative value comes back unchanged.
                return _qtrFinal1Red1;
            }
            set
            {
                // Guard against no-op writes. Assigning the value already held, such as 0 to an
                // untouched slot, skips the whole block, so no notification is sent and no
                // original value is recorded.
                if (_qtrFinal1Red1 != value)
                {
					// Changing is announced before anything moves, while the field still holds the
					// old value.
					this.SendPropertyChanging();
					// The old value has to be read before the assignment below overwrites it. For
					// example, if the slot holds 0 and 5 arrives, this call receives
					// ("QtrFinal1Red1", 0) and then the field becomes 5.
					this.SaveOriginalValue("QtrFinal1Red1", _qtrFinal1Red1);
                    _qtrFinal1Red1 = value;
                    // Changed is announced last, once the field holds the new value, so a listener
                    // that reads QtrFinal1Red1 in response sees 5 rather than 0.
                    this.SendPropertyChanged("QtrFinal1Red1");
                }
            }
        }

        [DataMember()]
		public int QtrFinal1Red2
        {
            get
            {
                return _qtrFinal1Red2;
            }
            set
            {
                // Same guard as above. If the slot holds 7 and 7 is assigned again, nothing
                // happens; if 9 is assigned, 7 is saved under "QtrFinal1Red2" and 9 is stored.
                if (_qtrFinal1Red2 != value)
                {
					this.SendPropertyChanging();
					// Both string literals in a setter must equal its property name. A block
					// copied for another slot with one literal left unchanged would save or report
					// the change under the wrong slot.
					this.SaveOriginalValue("QtrFinal1Red2", _qtrFinal1Red2);
                    _qtrFinal1Red2 = value;
                    this.SendPropertyChanged("QtrFinal1Red2");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal1Red3
        {
            get
            {
                return _qtrFinal1Red3;
            }
            set
            {
                if (_qtrFinal1Red3 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal1Red3", _qtrFinal1Red3);
                    _qtrFinal1Red3 = value;
                    this.SendPropertyChanged("QtrFinal1Red3");
                } 
            }
        }

        /// <summary>
        /// The Blue slots of the first quarterfinal start here and behave exactly like the Red
        /// ones; the colour affects only the names.
        /// </summary>
        [DataMember()]
		public int QtrFinal1Blue1
        {
            get
            {
                return _qtrFinal1Blue1;
            }
            set
            {
                if (_qtrFinal1Blue1 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal1Blue1", _qtrFinal1Blue1);
                    _qtrFinal1Blue1 = value;
                    this.SendPropertyChanged("QtrFinal1Blue1");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal1Blue2
        {
            get
            {
                return _qtrFinal1Blue2;
            }
            set
            {
                // Example for this slot: it holds 0 and is assigned 12, then 12 again. The first
                // write sends changing, saves 0, stores 12 and sends changed; the second write
                // stops at this check.
                if (_qtrFinal1Blue2 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal1Blue2", _qtrFinal1Blue2);
                    _qtrFinal1Blue2 = value;
                    this.SendPropertyChanged("QtrFinal1Blue2");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal1Blue3
        {
            get
            {
                return _qtrFinal1Blue3;
            }
            set
            {
                if (_qtrFinal1Blue3 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal1Blue3", _qtrFinal1Blue3);
                    _qtrFinal1Blue3 = value;
                    this.SendPropertyChanged("QtrFinal1Blue3");
                } 
            }
        }

        /// <summary>
        /// Second quarterfinal properties. Every setter runs the same four steps in the same order,
        /// so any change to the pattern has to be made in all 42 setters alike.
        /// </summary>
        [DataMember()]
		public int QtrFinal2Red1
        {
            get
            {
                return _qtrFinal2Red1;
            }
            set
            {
                // The comparison comes before any notification, so a listener sees a changing
                // event only when a real change follows.
                if (_qtrFinal2Red1 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal2Red1", _qtrFinal2Red1);
                    _qtrFinal2Red1 = value;
                    this.SendPropertyChanged("QtrFinal2Red1");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal2Red2
        {
            get
            {
                return _qtrFinal2Red2;
            }
            set
            {
                if (_qtrFinal2Red2 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal2Red2", _qtrFinal2Red2);
                    _qtrFinal2Red2 = value;
                    this.SendPropertyChanged("QtrFinal2Red2");
                }
            }
        }

        [DataMember()]
		public int QtrFinal2Red3
        {
            get
            {
                return _qtrFinal2Red3;
            }
            set
            {
                if (_qtrFinal2Red3 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal2Red3", _qtrFinal2Red3);
                    _qtrFinal2Red3 = value;
                    this.SendPropertyChanged("QtrFinal2Red3");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal2Blue1
        {
            get
            {
                return _qtrFinal2Blue1;
            }
            set
            {
                if (_qtrFinal2Blue1 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal2Blue1", _qtrFinal2Blue1);
                    _qtrFinal2Blue1 = value;
                    this.SendPropertyChanged("QtrFinal2Blue1");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal2Blue2
        {
            get
            {
                return _qtrFinal2Blue2;
            }
            set
            {
                if (_qtrFinal2Blue2 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal2Blue2", _qtrFinal2Blue2);
                    _qtrFinal2Blue2 = value;
                    this.SendPropertyChanged("QtrFinal2Blue2");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal2Blue3
        {
            get
            {
                return _qtrFinal2Blue3;
            }
            set
            {
                if (_qtrFinal2Blue3 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal2Blue3", _qtrFinal2Blue3);
                    _qtrFinal2Blue3 = value;
                    this.SendPropertyChanged("QtrFinal2Blue3");
                } 
            }
        }

        /// <summary>
        /// Third quarterfinal properties. No setter here reads or writes any other slot, so
        /// assigning one slot never changes another.
        /// </summary>
        [DataMember()]
		public int QtrFinal3Red1
        {
            get
            {
                return _qtrFinal3Red1;
            }
            set
            {
                if (_qtrFinal3Red1 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal3Red1", _qtrFinal3Red1);
                    _qtrFinal3Red1 = value;
                    this.SendPropertyChanged("QtrFinal3Red1");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal3Red2
        {
            get
            {
                return _qtrFinal3Red2;
            }
            set
            {
                if (_qtrFinal3Red2 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal3Red2", _qtrFinal3Red2);
                    _qtrFinal3Red2 = value;
                    this.SendPropertyChanged("QtrFinal3Red2");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal3Red3
        {
            get
            {
                return _qtrFinal3Red3;
            }
            set
            {
                if (_qtrFinal3Red3 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal3Red3", _qtrFinal3Red3);
                    _qtrFinal3Red3 = value;
                    this.SendPropertyChanged("QtrFinal3Red3");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal3Blue1
        {
            get
            {
                return _qtrFinal3Blue1;
            }
            set
            {
                if (_qtrFinal3Blue1 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal3Blue1", _qtrFinal3Blue1);
                    _qtrFinal3Blue1 = value;
                    this.SendPropertyChanged("QtrFinal3Blue1");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal3Blue2
        {
            get
            {
                return _qtrFinal3Blue2;
            }
            set
            {
                if (_qtrFinal3Blue2 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal3Blue2", _qtrFinal3Blue2);
                    _qtrFinal3Blue2 = value;
                    this.SendPropertyChanged("QtrFinal3Blue2");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal3Blue3
        {
            get
            {
                return _qtrFinal3Blue3;
            }
            set
            {
                if (_qtrFinal3Blue3 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal3Blue3", _qtrFinal3Blue3);
                    _qtrFinal3Blue3 = value;
                    this.SendPropertyChanged("QtrFinal3Blue3");
                } 
            }
        }

        /// <summary>
        /// Fourth quarterfinal properties, the last six of the 24 quarterfinal slots.
        /// </summary>
        [DataMember()]
		public int QtrFinal4Red1
        {
            get
            {
                return _qtrFinal4Red1;
            }
            set
            {
                if (_qtrFinal4Red1 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal4Red1", _qtrFinal4Red1);
                    _qtrFinal4Red1 = value;
                    this.SendPropertyChanged("QtrFinal4Red1");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal4Red2
        {
            get
            {
                return _qtrFinal4Red2;
            }
            set
            {
                if (_qtrFinal4Red2 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal4Red2", _qtrFinal4Red2);
                    _qtrFinal4Red2 = value;
                    this.SendPropertyChanged("QtrFinal4Red2");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal4Red3
        {
            get
            {
                return _qtrFinal4Red3;
            }
            set
            {
                // The property name is the only argument that tells this slot's saved value apart
                // from those of the other 41 slots.
                if (_qtrFinal4Red3 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal4Red3", _qtrFinal4Red3);
                    _qtrFinal4Red3 = value;
                    this.SendPropertyChanged("QtrFinal4Red3");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal4Blue1
        {
            get
            {
                return _qtrFinal4Blue1;
            }
            set
            {
                if (_qtrFinal4Blue1 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal4Blue1", _qtrFinal4Blue1);
                    _qtrFinal4Blue1 = value;
                    this.SendPropertyChanged("QtrFinal4Blue1");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal4Blue2
        {
            get
            {
                return _qtrFinal4Blue2;
            }
            set
            {
                if (_qtrFinal4Blue2 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal4Blue2", _qtrFinal4Blue2);
                    _qtrFinal4Blue2 = value;
                    this.SendPropertyChanged("QtrFinal4Blue2");
                } 
            }
        }

        [DataMember()]
		public int QtrFinal4Blue3
        {
            get
            {
                return _qtrFinal4Blue3;
            }
            set
            {
                if (_qtrFinal4Blue3 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("QtrFinal4Blue3", _qtrFinal4Blue3);
                    _qtrFinal4Blue3 = value;
                    this.SendPropertyChanged("QtrFinal4Blue3");
                } 
            }
        }

        /// <summary>
        /// Semifinal slots. Setting them does not require the quarterfinal slots to be filled
        /// first, and any order of assignment is accepted.
        /// </summary>
        [DataMember()]
		public int SemiFinal1Red1
        {
            get
            {
                return _semiFinal1Red1;
            }
            set
            {
                // This is a plain int comparison, so any value, including a negative one, passes
                // through; the only write filtered out is one that repeats the current value.
                if (_semiFinal1Red1 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("SemiFinal1Red1", _semiFinal1Red1);
                    _semiFinal1Red1 = value;
                    this.SendPropertyChanged("SemiFinal1Red1");
                } 
            }
        }

        [DataMember()]
		public int SemiFinal1Red2
        {
            get
            {
                return _semiFinal1Red2;
            }
            set
            {
                // Example for SemiFinal1Red2: two writes of 6 in a row produce one round of
                // notifications and one saved value, 0, not two.
                if (_semiFinal1Red2 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("SemiFinal1Red2", _semiFinal1Red2);
                    _semiFinal1Red2 = value;
                    this.SendPropertyChanged("SemiFinal1Red2");
                } 
            }
        }

        [DataMember()]
		public int SemiFinal1Red3
        {
            get
            {
                return _semiFinal1Red3;
            }
            set
            {
                if (_semiFinal1Red3 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("SemiFinal1Red3", _semiFinal1Red3);
                    _semiFinal1Red3 = value;
                    this.SendPropertyChanged("SemiFinal1Red3");
                } 
            }
        }

        [DataMember()]
		public int SemiFinal1Blue1
        {
            get
            {
                return _semiFinal1Blue1;
            }
            set
            {
                if (_semiFinal1Blue1 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("SemiFinal1Blue1", _semiFinal1Blue1);
                    _semiFinal1Blue1 = value;
                    this.SendPropertyChanged("SemiFinal1Blue1");
                } 
            }
        }

        [DataMember()]
		public int SemiFinal1Blue2
        {
            get
            {
                return _semiFinal1Blue2;
            }
            set
            {
                if (_semiFinal1Blue2 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("SemiFinal1Blue2", _semiFinal1Blue2);
                    _semiFinal1Blue2 = value;
                    this.SendPropertyChanged("SemiFinal1Blue2");
                } 
            }
        }

        [DataMember()]
		public int SemiFinal1Blue3
        {
            get
            {
                return _semiFinal1Blue3;
            }
            set
            {
                if (_semiFinal1Blue3 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("SemiFinal1Blue3", _semiFinal1Blue3);
                    _semiFinal1Blue3 = value;
                    this.SendPropertyChanged("SemiFinal1Blue3");
                } 
            }
        }

        /// <summary>
        /// Second semifinal properties, with the same pattern and the same independence from the
        /// other slots.
        /// </summary>
        [DataMember()]
		public int SemiFinal2Red1
        {
            get
            {
                return _semiFinal2Red1;
            }
            set
            {
                if (_semiFinal2Red1 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("SemiFinal2Red1", _semiFinal2Red1);
                    _semiFinal2Red1 = value;
                    this.SendPropertyChanged("SemiFinal2Red1");
                } 
            }
        }

        [DataMember()]
		public int SemiFinal2Red2
        {
            get
            {
                return _semiFinal2Red2;
            }
            set
            {
                if (_semiFinal2Red2 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("SemiFinal2Red2", _semiFinal2Red2);
                    _semiFinal2Red2 = value;
                    this.SendPropertyChanged("SemiFinal2Red2");
                } 
            }
        }

        [DataMember()]
		public int SemiFinal2Red3
        {
            get
            {
                return _semiFinal2Red3;
            }
            set
            {
                if (_semiFinal2Red3 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("SemiFinal2Red3", _semiFinal2Red3);
                    _semiFinal2Red3 = value;
                    this.SendPropertyChanged("SemiFinal2Red3");
                } 
            }
        }

        [DataMember()]
		public int SemiFinal2Blue1
        {
            get
            {
                return _semiFinal2Blue1;
            }
            set
            {
                if (_semiFinal2Blue1 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("SemiFinal2Blue1", _semiFinal2Blue1);
                    _semiFinal2Blue1 = value;
                    this.SendPropertyChanged("SemiFinal2Blue1");
                } 
            }
        }

        [DataMember()]
		public int SemiFinal2Blue2
        {
            get
            {
                return _semiFinal2Blue2;
            }
            set
            {
                if (_semiFinal2Blue2 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("SemiFinal2Blue2", _semiFinal2Blue2);
                    _semiFinal2Blue2 = value;
                    this.SendPropertyChanged("SemiFinal2Blue2");
                } 
            }
        }

        [DataMember()]
		public int SemiFinal2Blue3
        {
            get
            {
                return _semiFinal2Blue3;
            }
            set
            {
                if (_semiFinal2Blue3 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("SemiFinal2Blue3", _semiFinal2Blue3);
                    _semiFinal2Blue3 = value;
                    this.SendPropertyChanged("SemiFinal2Blue3");
                } 
            }
        }

        /// <summary>
        /// The final's setters save the old value and notify under the property name, like the
        /// other rounds. Anything listening for these changes must use the same strings.
        /// </summary>
        [DataMember()]
		public int FinalRed1
        {
            get
            {
                return _finalRed1;
            }
            set
            {
                if (_finalRed1 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("FinalRed1", _finalRed1);
                    _finalRed1 = value;
                    this.SendPropertyChanged("FinalRed1");
                } 
            }
        }

        /// <summary>
        /// The remaining final slots follow the same pattern as FinalRed1 above.
        /// </summary>
        [DataMember()]
		public int FinalRed2
        {
            get
            {
                return _finalRed2;
            }
            set
            {
                if (_finalRed2 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("FinalRed2", _finalRed2);
                    _finalRed2 = value;
                    this.SendPropertyChanged("FinalRed2");
                }
            }
        }

        [DataMember()]
		public int FinalRed3
        {
            get
            {
                return _finalRed3;
            }
            set
            {
                if (_finalRed3 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("FinalRed3", _finalRed3);
                    _finalRed3 = value;
                    this.SendPropertyChanged("FinalRed3");
                } 
            }
        }

        [DataMember()]
		public int FinalBlue1
        {
            get
            {
                return _finalBlue1;
            }
            set
            {
                if (_finalBlue1 != value)
                {
					// Example for FinalBlue1: replacing 4 with 11 saves 4 under "FinalBlue1",
					// stores 11, and announces "FinalBlue1".
					this.SendPropertyChanging();
					this.SaveOriginalValue("FinalBlue1", _finalBlue1);
                    _finalBlue1 = value;
                    this.SendPropertyChanged("FinalBlue1");
                } 
            }
        }

        [DataMember()]
		public int FinalBlue2
        {
            get
            {
                return _finalBlue2;
            }
            set
            {
                if (_finalBlue2 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("FinalBlue2", _finalBlue2);
                    _finalBlue2 = value;
                    this.SendPropertyChanged("FinalBlue2");
                } 
            }
        }

        [DataMember()]
		public int FinalBlue3
        {
            get
            {
                return _finalBlue3;
            }
            set
            {
                // As with every other slot, assigning the value already held sends no notification
                // and makes no SaveOriginalValue call.
                if (_finalBlue3 != value)
                {
					this.SendPropertyChanging();
					this.SaveOriginalValue("FinalBlue3", _finalBlue3);
                    _finalBlue3 = value;
                    this.SendPropertyChanged("FinalBlue3");
                } 
            }
        }


		#endregion //Properties
	}
}
