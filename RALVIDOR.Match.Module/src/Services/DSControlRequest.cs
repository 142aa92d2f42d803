/*
 * Builds and parses the fixed 74-byte control packet exchanged with a driver station. One
 * constructor decodes a received buffer at the offsets listed below and unpacks its control byte
 * into the shared DSControlInfo. The other fills the station id and version strings for a new
 * outgoing request. Callers then set flags through DSControl, and each Packet() call folds those
 * flags into the control byte, lays every field out in order and writes a Crc32 hash of the buffer
 * into its last four bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RALVIDOR.Contract;
using System.Timers;

namespace RALVIDOR.Match.Module.Services
{
    /// <summary>
    /// Control Packet
    /// OFFSET    LENGTH NAME
    /// 0          2    Packet Index
    /// 2          1    Control Byte
    /// 3          7    Station Id
    /// 10         8    DS Version
    /// 18         8    Communication Version
    /// 26         8    cRio CRC Checksum
    /// 34         8    FPGA1 Checksum
    /// 42         8    FPGA2 Checksum
    /// 50         16   Reserved
    /// 66         4    Reserved
    /// 70         4    CRC
    /// </summary>
    public class DSControlRequest
    {
        /// <summary>
        /// Bits with no mask below keep whatever value was parsed, because SetControlByte only sets
        /// or clears masked bits; a new request starts from 0.
        /// </summary>
        private byte _control = 0; 

        /// <summary>
        /// Set only by Packet(), so it stays 0 until the first Packet() call, including on
        /// instances built from a received buffer.
        /// </summary>
        private uint _crc = 0;

        /// <summary>
        /// Each flag owns one bit of the control byte, and 0x80 has no mask.
        /// </summary>
        public byte BIT_MASK_COMPETITION = 0x01;
        public byte BIT_MASK_ACTIVE = 0x02;
        public byte BIT_MASK_CHECK_VERSION_NUM = 0x04;
        public byte BIT_MASK_REQUEST_DS_ID = 0x08;
        public byte BIT_MASK_AUTO = 0x10;
        public byte BIT_MASK_ENABLED = 0x20;
        public byte BIT_MASK_ESTOP = 0x40;

        /// <summary>
        /// The same instance is written by GetControlByte on parse and read by SetControlByte on
        /// every Packet(), so flag changes made through DSControl after construction appear in the
        /// next packet.
        /// </summary>
        private DSControlInfo _dsControl = new DSControlInfo();

        private int _packetIndex = 1;

        private byte[] _reservedData = new byte[16];
        /// <summary>
        /// Read from offset 66, these eight bytes span the 4-byte reserved field and the 4-byte
        /// CRC. Packet() never writes this array; it emits zeros and a fresh CRC there instead.
        /// </summary>
        private byte[] _payLoadCRCChecksum = new byte[8];

        /// <summary>
        /// These defaults go into new requests; the parsing constructor overwrites them with the
        /// received values.
        /// </summary>
        private byte[] _crioCRCChecksum = {0x01, 0x74, 0xbc, 0xa7, 0x1c, 0x08, 0xe0, 0xa5};
        private byte[] _fpga1CRCChecksum = {0xad, 0x9a, 0x55, 0x91, 0xcc, 0x64, 0xe4, 0xdf};
        private byte[] _fpga2CRCChecksum = {0x75, 0x6d, 0x77, 0xd1, 0xb5, 0x7a, 0x54, 0x9e};
        private byte[] _commVersion = new byte[8];
        private byte[] _dsVersion = new byte[8];
        private byte[] _stationId = new byte[7];

        /// <summary>
        /// The buffer must hold at least 74 bytes, or an index past its end throws
        /// IndexOutOfRangeException. No CRC check is done here.
        /// </summary>
        public DSControlRequest(byte[] packet)
        {
            int index = 0;

            // Get PacketIndex from packet
            byte[] bufIndex = new byte[2];

            // The two index bytes are copied out so BitConverter reads them in host byte order;
            // 0x05, 0x00 gives 5 on a little-endian host.
            for (int i = 0; i < bufIndex.Length; i++)
            {
                bufIndex[i] = packet[index + i];
            }

            _packetIndex = BitConverter.ToUInt16(bufIndex, 0);

            index += 2;

            _control = packet[index];
            index++;

            // CopyArray fills the whole target, so each field's width comes from the array sizes
            // declared above and index advances by that same length.
            CopyArray(packet, _stationId, index);
            index += _stationId.Length;

            CopyArray(packet, _dsVersion, index);
            index += _dsVersion.Length;

            CopyArray(packet, _commVersion, index);
            index += _commVersion.Length;

            CopyArray(packet, _crioCRCChecksum, index);
            index += _crioCRCChecksum.Length;

            CopyArray(packet, _fpga1CRCChecksum, index);
            index += _fpga1CRCChecksum.Length;

            CopyArray(packet, _fpga2CRCChecksum, index);
            index += _fpga2CRCChecksum.Length;

            CopyArray(packet, _reservedData, index);
            index += _reservedData.Length;

            CopyArray(packet, _payLoadCRCChecksum, index);
            index += _payLoadCRCChecksum.Length;

            GetControlByte();
        }

        /// <summary>
        /// The station is checked before the alliance, so an invalid station throws before the
        /// alliance is looked at; either failed check throws ArgumentException.
        /// </summary>
        public DSControlRequest(int allianceType, int stationType)
        {
            if (stationType == (int)StationType.RED1 || stationType == (int)StationType.RED2 || stationType == (int)StationType.RED3)
            {
                StationNumber = stationType;
            }
            else
            {
                throw new ArgumentException("Invalid station type was specified");
            }

            if (allianceType == (int)RALVIDOR.Contract.AllianceType.RED_ALLIANCE || allianceType == (int)RALVIDOR.Contract.AllianceType.BLUE_ALLIANCE)
            {
                AllianceType = allianceType;
            }
            else
            {
                throw new ArgumentException("Invalid alliance type was specified");
            }

            // Each version field is 8 bytes on the wire, and this literal is 8 characters.
            DSVersion = "08010810";
            CommunicationVersion = Settings.Default.DSCommVersion;
        }


        public int PacketIndex
        {
            get { return _packetIndex;}
            set { _packetIndex = value; } 
        }


        /// <summary>
        /// Station id byte 0 holds the alliance: 82 reads as red, 66 as blue, and any other value
        /// as INVALID. The setter writes only those two codes and leaves the byte unchanged for any
        /// other value.
        /// </summary>
        public int AllianceType
        {
            get  
            {
                int type = Convert.ToInt32(_stationId[0]);

                switch(type)
                { 
                    case 82:
                        return (int)RALVIDOR.Contract.AllianceType.RED_ALLIANCE;                        
                    case 66:
                        return (int)RALVIDOR.Contract.AllianceType.BLUE_ALLIANCE;
                    default:
                        return (int)RALVIDOR.Contract.AllianceType.INVALID;
                        
                }
            }
            set
            {
                if (value == (int)RALVIDOR.Contract.AllianceType.BLUE_ALLIANCE)
                {
                    _stationId[0] = 66;
                    return;
                }
                
                if (value == (int)RALVIDOR.Contract.AllianceType.RED_ALLIANCE)
                {
                    _stationId[0] = 82;
                    return;
                }
            }
        }

        /// <summary>
        /// Byte 1 stores the station as the code of its digit: 2 is written as (byte)'2', which is
        /// 50, and read back by parsing that character. A byte that is not a digit makes the getter
        /// throw FormatException. The setter ignores values other than the three RED station types.
        /// </summary>
        public int StationNumber
        {
            get
            {
                return Convert.ToInt32(((char)_stationId[1]).ToString());
            }

            set
            {
                if (value == (int)(StationType.RED1) || value == (int)StationType.RED2 || value == (int)StationType.RED3)
                {
                    _stationId[1] = Convert.ToByte(Convert.ToChar(value.ToString()));
                }
            }
        }

        /// <summary>
        /// The setter replaces the array with the string's ASCII bytes. A value shorter than 8
        /// characters shifts every later field in Packet(), and a longer one overruns the 74-byte
        /// buffer so that CopyTo throws.
        /// </summary>
        public string CommunicationVersion
        {
            get { return System.Text.Encoding.ASCII.GetString(_commVersion); }
            set
            {
                _commVersion = Encoding.ASCII.GetBytes(value);
            }
        }

        public string DSVersion
        {
            get { return Encoding.ASCII.GetString(_dsVersion); }
            set
            {
                _dsVersion = Encoding.ASCII.GetBytes(value);
            }
        }

        public ulong CRIOCRCChecksum
        {
            get { return BitConverter.ToUInt64(_crioCRCChecksum, 0); }
            set { _crioCRCChecksum = BitConverter.GetBytes(value); }
        }

        public ulong FPGA1Checksum
        {
            get { return BitConverter.ToUInt64(_fpga1CRCChecksum, 0); }
            set { _fpga1CRCChecksum = BitConverter.GetBytes(value); }
        }

        public ulong FPGA2Checksum
        {
            get { return BitConverter.ToUInt64(_fpga2CRCChecksum, 0); }
            set { _fpga2CRCChecksum = BitConverter.GetBytes(value); }
        }


        /// <summary>
        /// Assigning a new instance changes what the next Packet() encodes; _control itself is not
        /// updated until then.
        /// </summary>
        public DSControlInfo DSControl
        {
            get 
            {
                
                return this._dsControl;
            }
            set { this._dsControl = value; }
        }

        public uint CRC
        {
            get
            {
                return this._crc;
            }            
        }

        /// <summary>
        /// SetControlByte must run first so that the current DSControl flags are in _control. For
        /// example, with Auto and Enabled on, EStop not pressed, the other flags off and _control
        /// at 0, offset 2 gets 0x10 | 0x20 | 0x40 = 0x70.
        /// </summary>
        public byte[] Packet()
        {
            SetControlByte();

            byte[] packet = new byte[74];
            int index = 0;

            byte[] buffPktIndex = new byte[2];

            // GetBytes on an int returns four bytes. The upper two are then overwritten by the
            // control byte and the station id, so only the low 16 bits survive: index 258 becomes
            // 0x02, 0x01 on a little-endian host.
            buffPktIndex = BitConverter.GetBytes(_packetIndex);

            buffPktIndex.CopyTo(packet, index);
            index += 2;
            packet[index] = _control;
            index++;
            _stationId.CopyTo(packet, index);
            index += _stationId.Length;
            _dsVersion.CopyTo(packet, index);
            index += _dsVersion.Length;
            _commVersion.CopyTo(packet, index);
            index += _commVersion.Length;
            _crioCRCChecksum.CopyTo(packet, index);
            index += _crioCRCChecksum.Length;
            _fpga1CRCChecksum.CopyTo(packet, index);
            index += _fpga1CRCChecksum.Length;
            _fpga2CRCChecksum.CopyTo(packet, index);
            index += _fpga2CRCChecksum.Length;
            _reservedData.CopyTo(packet, index);
            index += _reservedData.Length;


            // Offsets 66 to 69 are the reserved bytes, written as zeros.
            byte[] buffCrc = new byte[4] { 0, 0, 0, 0 };
            buffCrc.CopyTo(packet, index);
            index += buffCrc.Length;

            // The hash covers all 74 bytes while offsets 70 to 73 are still zero, and the result
            // then fills that slot, so recomputing it means zeroing those four bytes first.
            byte[] computedCRC = new byte[4];
            Crc32 crc = new Crc32();
            computedCRC = crc.ComputeHash(packet);

            computedCRC.CopyTo(packet, index);
            this._crc = BitConverter.ToUInt32(computedCRC, 0);

            index += computedCRC.Length;

            return packet;
        }

        /// <summary>
        /// Copies to.Length bytes starting at from[index].
        /// </summary>
        private void CopyArray(byte[] from, byte[] to, int index)
        {
            for (int i = 0; i < to.Length; i++)
            {
                to[i] = from[index + i];
            }
        }

        /// <summary>
        /// Clearing a bit ANDs with the mask's complement; for example, ~0x10 cast to byte is 0xEF.
        /// </summary>
        private void SetControlByte()
        {
            byte bComplement = 0;

            if (_dsControl.Auto)
            {
                _control = (byte)(_control | BIT_MASK_AUTO);
            }
            else
            {
                bComplement = (byte)(~BIT_MASK_AUTO);
                _control = (byte)(_control & bComplement);
            }

            if (_dsControl.Competition)
            {
                _control = (byte)(_control | BIT_MASK_COMPETITION);
            }
            else
            {
                bComplement = (byte)(~BIT_MASK_COMPETITION);
                _control = (byte)(_control & bComplement);
            }

            if (_dsControl.Enabled)
            {
                _control = (byte)(_control | BIT_MASK_ENABLED);
            }
            else
            {
                bComplement = (byte)(~BIT_MASK_ENABLED);
                _control = (byte)(_control & bComplement);
            }

            // EStop is inverted on the wire: pressed clears 0x40 and not pressed sets it.
            if (_dsControl.EStopPressed)
            {
                bComplement = (byte)(~BIT_MASK_ESTOP);
                _control = (byte)(_control & bComplement);
            }
            else
            {
                _control = (byte)(_control | BIT_MASK_ESTOP);
            }

            if (_dsControl.LinkActive)
            {
                _control = (byte)(_control | BIT_MASK_ACTIVE);
            }
            else
            {
                bComplement = (byte)(~BIT_MASK_ACTIVE);
                _control = (byte)(_control & bComplement);
            }

            if (_dsControl.CheckVersionNumber)
            {
                _control = (byte)(_control | BIT_MASK_CHECK_VERSION_NUM);
            }
            else
            {
                bComplement = (byte)(~BIT_MASK_CHECK_VERSION_NUM);
                _control = (byte)(_control & bComplement);
            }

            if (_dsControl.RequestDSId)
            {
                _control = (byte)(_control | BIT_MASK_REQUEST_DS_ID);
            }
            else
            {
                bComplement = (byte)(~BIT_MASK_REQUEST_DS_ID);
                _control = (byte)(_control & bComplement);
            }
        }

        /// <summary>
        /// A flag is true only when its bit is set; 0x70 decodes as Auto and Enabled true,
        /// EStopPressed false, and the rest false.
        /// </summary>
        private void GetControlByte()
        {
            if ((_control & BIT_MASK_ENABLED) == BIT_MASK_ENABLED)
            {
                _dsControl.Enabled = true;
            }
            else
            {
                _dsControl.Enabled = false;
            }

            if ((_control & BIT_MASK_ACTIVE) == BIT_MASK_ACTIVE)
            {
                _dsControl.LinkActive = true;
            }
            else
            {
                _dsControl.LinkActive = false;
            }

            if ((_control & BIT_MASK_COMPETITION) == BIT_MASK_COMPETITION)
            {
                _dsControl.Competition = true;
            }
            else
            {
                _dsControl.Competition = false;
            }

            if ((_control & BIT_MASK_CHECK_VERSION_NUM) == BIT_MASK_CHECK_VERSION_NUM)
            {
                _dsControl.CheckVersionNumber = true;
            }
            else
            {
                _dsControl.CheckVersionNumber = false;
            }

            if ((_control & BIT_MASK_REQUEST_DS_ID) == BIT_MASK_REQUEST_DS_ID)
            {
                _dsControl.RequestDSId = true;
            }
            else
            {
                _dsControl.RequestDSId = false;
            }

            if ((_control & BIT_MASK_AUTO) == BIT_MASK_AUTO)
            {
                _dsControl.Auto = true;
            }
            else
            {
                _dsControl.Auto = false;
            }

            // This mirrors the inversion in SetControlByte: a set 0x40 bit decodes as not pressed.
            if ((_control & BIT_MASK_ESTOP) == BIT_MASK_ESTOP)
            {
                _dsControl.EStopPressed = false;
            }
            else
            {
                _dsControl.EStopPressed = true;
            }
        }
    }
}
