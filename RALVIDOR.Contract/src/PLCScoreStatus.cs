/*
 * Carries one reading as a type code and an int value, with constants naming four codes for the
 * goal and penalty inputs of the red and blue teams.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class PLCScoreStatus : Info 
    {
        /// <summary>
        /// The setter below stores any int; nothing in this class checks IOType against these four
        /// codes.
        /// </summary>
        public const int IO_TYPE_RED_TEAM_GOAL = 1;
        public const int IO_TYPE_RED_TEAM_PENALTY = 2;
        public const int IO_TYPE_BLUE_TEAM_GOAL = 3;
        public const int IO_TYPE_BLUE_TEAM_PENALTY = 4;

        private int _ioType;
        private int _numericValue;

        [DataMember()]
        public int IOType
        {
            get
            {
                return _ioType;
            }
            set
            {
                // These setters send only the changed notification; SendPropertyChanging is not
                // called before the assignment.
                if (_ioType != value)
                {
                    _ioType = value;
                    SendPropertyChanged("IOType");
                }
            }
        }

        [DataMember()]
        public int NumericValue
        {
            get
            {
                return _numericValue;
            }
            set
            {
                if (_numericValue != value)
                {
                    _numericValue = value;
                    SendPropertyChanged("NumericValue");
                }
            }
        }
    }
}
