/*
 * Describes one I/O point's type and whether it reports OK, and derives a three-value display
 * state from these and the saved score type setting. Changing IsOk notifies both IsOk and
 * TriState. SpareSelectionChanged notifies only TriState, for when the setting changes while the
 * values stay the same. The setters send no changing notification and record no original value.
 */
using RALVIDOR.Contract.Properties;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class PLCIOStatus : Info
    {
        public const int IO_TYPE_AUX = 1;
        public const int IO_TYPE_RED = 2;
        public const int IO_TYPE_BLUE = 3;
        public const int IO_TYPE_AS = 4;
        public const int IO_TYPE_HEARTBEAT = 5;
        /// <summary>
        /// Types 6 to 8 are the only ones TriState maps to a non-zero state. All other types always
        /// give 0.
        /// </summary>
        public const int SCORE_IO_TYPE_AUX = 6;   
        public const int SCORE_IO_TYPE_RED = 7;
        public const int SCORE_IO_TYPE_BLUE = 8;

        
        private int _ioType;
        private bool _isOk;

        [DataMember]
        public int IOType { 
            get { 
                return _ioType; 
            } 
            set
            {
                if (_ioType != value)
                {
                    _ioType = value;
                    SendPropertyChanged("IOType");
                }
            } 
        }

        [DataMember]
        public bool IsOk 
        {
            get { return _isOk; }
            set 
            {
                
                if (_isOk != value)
                {
                    _isOk = value;
                    SendPropertyChanged("IsOk");
                    SendPropertyChanged("TriState");
                }
            }
        }

        public void SpareSelectionChanged()
        {
            SendPropertyChanged("TriState");
        }

        /// <summary>
        /// 0 means not shown, 1 means OK, 2 means not OK. The setting is read on every get. For
        /// example, type 7 with score type Practice gives 0 whatever IsOk is, while type 7 with
        /// Competition and IsOk false gives 2.
        /// </summary>
        public int TriState
        {
            get
            {
                int state = 0;
                switch (this.IOType)
                {

                    // Literal 7 is SCORE_IO_TYPE_RED. It counts for the Competition and None score
                    // types.
                    case 7:
                        if (Settings.Default.ScoreType == (int)ScoreType.Competition || Settings.Default.ScoreType == (int)ScoreType.None)
                        {
                            if (this.IsOk)
                            {
                                state = 1;
                            }
                            else
                            {
                                state = 2;
                            }
                        }
                        break;
                    // Literal 8 is SCORE_IO_TYPE_BLUE. It counts for the Practice and None score
                    // types.
                    case 8:
                        {
                            if (Settings.Default.ScoreType == (int)ScoreType.Practice || Settings.Default.ScoreType == (int)ScoreType.None)
                            {

                                if (this.IsOk)
                                {
                                    state = 1;
                                }
                                else
                                {
                                    state = 2;
                                }
                            }
                        }
                        break;
                    // Literal 6 is SCORE_IO_TYPE_AUX. It counts for every score type except None.
                    case 6:
                        {
                        
                            if (Settings.Default.ScoreType != (int)ScoreType.None)
                            {

                                if (this.IsOk)
                                {
                                    state = 1;
                                }
                                else
                                {
                                    state = 2;
                                }
                            }
                        }
                        break;
                    default:
                    
                        break;
                }

                return state;
            }
       
        }
       
    }
}
