/*
 * Holds eight error flags for a report, split into four robot flags and four DS flags, each
 * exposed as a bool property with change notification. The byte constructor unpacks a packed
 * status byte: the low four bits become DS flags 0 to 3 and the high four bits become robot flags
 * 0 to 3, using the public mask fields. Property setters call the inherited Info helpers in a
 * fixed order. The constructor writes the backing fields directly, so unpacking raises no
 * notifications and records no original values.
 */
using System;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    public class ErrorReportInfo : Info
    {
        /// <summary>
        /// Backing fields for the flags. They all start false, which is also the state the
        /// parameterless constructor leaves.
        /// </summary>
        private bool _robotError0 = false;
        private bool _robotError1 = false;
        private bool _robotError2 = false;
        private bool _robotError3 = false;

        private bool _dsError0 = false;
        private bool _dsError1 = false;
        private bool _dsError2 = false;
        private bool _dsError3 = false;

        /// <summary>
        /// Single-bit masks for the low nibble (1, 2, 4, 8). They are public instance fields rather
        /// than constants, so each instance has its own copy. Field initializers run before any
        /// constructor body, so the byte constructor always sees these values.
        /// </summary>
        public Byte BIT_MASK_DS_ERROR_0 = 1;
        public Byte BIT_MASK_DS_ERROR_1 = 2;
        public Byte BIT_MASK_DS_ERROR_2 = 4;
        public Byte BIT_MASK_DS_ERROR_3 = 8;

        /// <summary>
        /// Masks for the high nibble (16 to 128). Together with the DS masks they cover all eight
        /// bits of a byte with no overlap.
        /// </summary>
        public Byte BIT_MASK_ROBOT_ERROR_0 = 16;
        public Byte BIT_MASK_ROBOT_ERROR_1 = 32;
        public Byte BIT_MASK_ROBOT_ERROR_2 = 64;
        public Byte BIT_MASK_ROBOT_ERROR_3 = 128;

        public ErrorReportInfo() 
        {
        }

        /// <summary>
        /// Each test is true only when its masked bit is set, so the flags are independent.
        /// Example: error = 33 (binary 00100001) gives 33 &amp; 32 = 32, so _robotError1 is true,
        /// and 33 &amp; 1 = 1, so _dsError0 is true; the other six flags are false. An input of 0
        /// clears all flags and 255 sets all eight.
        /// </summary>
        public ErrorReportInfo(Byte error)
        {
            // Unpack bits into members
            if ((error & BIT_MASK_ROBOT_ERROR_0) == BIT_MASK_ROBOT_ERROR_0) _robotError0 = true; else _robotError0 = false;
            if ((error & BIT_MASK_ROBOT_ERROR_1) == BIT_MASK_ROBOT_ERROR_1) _robotError1 = true; else _robotError1 = false; 
            if ((error & BIT_MASK_ROBOT_ERROR_2) == BIT_MASK_ROBOT_ERROR_2) _robotError2 = true; else _robotError2 = false;
            if ((error & BIT_MASK_ROBOT_ERROR_3) == BIT_MASK_ROBOT_ERROR_3) _robotError3 = true; else _robotError3 = false;
            if ((error & BIT_MASK_DS_ERROR_0) == BIT_MASK_DS_ERROR_0) _dsError0 = true; else _dsError0 = false;
            if ((error & BIT_MASK_DS_ERROR_1) == BIT_MASK_DS_ERROR_1) _dsError1 = true; else _dsError1 = false;
            if ((error & BIT_MASK_DS_ERROR_2) == BIT_MASK_DS_ERROR_2) _dsError2 = true; else _dsError2 = false;
            if ((error & BIT_MASK_DS_ERROR_3) == BIT_MASK_DS_ERROR_3) _dsError3 = true; else _dsError3 = false;
            
        }


        /// <summary>
        /// Each flag property follows the same pattern when the new value differs.
        /// SendPropertyChanging is called first, then SaveOriginalValue receives the name and the
        /// old value before the field is overwritten, then SendPropertyChanged follows with the
        /// name. Assigning the current value does nothing, so no notification is raised and no
        /// original value is saved.
        /// </summary>
        [DataMember]
        public bool RobotError0
        {
            get { return _robotError0; }
            set
            {
                if (_robotError0 != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RobotError0", _robotError0);
                    _robotError0 = value;
                    SendPropertyChanged("RobotError0");
                }
            }
        }

        [DataMember]
        public bool RobotError1
        {
            get { return _robotError1; }
            set
            {
                if (_robotError1 != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RobotError1", _robotError1);
                    _robotError1 = value;
                    SendPropertyChanged("RobotError1");
                }
            }
        }

        [DataMember]
        public bool RobotError2
        {
            get { return _robotError2; }
            set
            {
                if (_robotError2 != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RobotError2", _robotError2);
                    _robotError2 = value;
                    SendPropertyChanged("RobotError2");
                }
            }
        }

        [DataMember]
        public bool RobotError3
        {
            get { return _robotError3; }
            set
            {
                if (_robotError3 != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RobotError3", _robotError3);
                    _robotError3 = value;
                    SendPropertyChanged("RobotError3");
                }
            }
        }

        /// <summary>
        /// DS flags use the same setter pattern as the robot flags. The string passed to
        /// SaveOriginalValue and SendPropertyChanged must match the property name exactly.
        /// </summary>
        [DataMember]
        public bool DSError0
        {
            get { return _dsError0; }
            set
            {
                if (_dsError0 != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("DSError0", _dsError0);
                    _dsError0 = value;
                    SendPropertyChanged("DSError0");
                }
            }
        }

        [DataMember]
        public bool DSError1
        {
            get { return _dsError1; }
            set
            {
                if (_dsError1 != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("DSError1", _dsError1);
                    _dsError1 = value;
                    SendPropertyChanged("DSError1");
                }
            }
        }

        [DataMember]
        public bool DSError2
        {
            get { return _dsError2; }
            set
            {
                if (_dsError2 != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("DSError2", _dsError2);
                    _dsError2 = value;
                    SendPropertyChanged("DSError2");
                }
            }
        }

        [DataMember]
        public bool DSError3
        {
            get { return _dsError3; }
            set
            {
                if (_dsError3 != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("DSError3", _dsError3);
                    _dsError3 = value;
                    SendPropertyChanged("DSError3");
                }
            }
        }
    }
}
