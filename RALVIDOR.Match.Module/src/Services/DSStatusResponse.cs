/*
 * Parses and builds the 50-byte status packet that a driver station reports, and exposes its
 * fields as typed values. The packet constructor checks the length and copies each field from
 * fixed offsets. It marks the packet valid only when a Crc32 hash of the first 50 bytes, taken
 * with the CRC bytes zeroed, matches the stored CRC. Alternatively, the default constructor plus
 * the StationNumber, AllianceType and DSSStatus setters fill fields that Packet() lays out in the
 * same order. The getters decode on every call and cache nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RALVIDOR.Contract;
using System.Net;
using System.Timers;

namespace RALVIDOR.Match.Module.Services
{
    
   
    public class DSStatusResponse
    {
    
        public const byte BIT_MASK = 255;

        /// <summary>
        /// Bits 0x08 and 0x80 of the status byte have no mask here, so the DSSStatus setter leaves
        /// them as they are.
        /// </summary>
        public byte BIT_MASK_COMPETITION = 0x01;        
        public byte BIT_MASK_ACTIVE = 0x02;        
        public byte BIT_MASK_PC = 0x04;        
        public byte BIT_MASK_AUTO = 0x10;
        public byte BIT_MASK_ENABLED = 0x20;
        public byte BIT_MASK_ESTOP = 0x40;

        /// <summary>
        /// Holds the first 50 bytes as received, copied before the CRC bytes are zeroed for
        /// checking.
        /// </summary>
        private byte[] _rawPacket = new byte[50];
        /// <summary>
        /// In wire order the fields start at: index 0, status 2, error 3, team 4, robot IP 6,
        /// station id 10, MAC 12, comm version 18, dropped count 26, sent count 28, round trip 30,
        /// reserved 34, battery 40, four unread bytes at 42, CRC 46; 50 bytes in all.
        /// </summary>
        private byte[] _packetIndex = new byte[2];
        private byte[] _status = new byte[1];
        private byte _errorReport = 0;
        private byte[] _teamId = new byte[2];
        private byte[] _robotIp = new byte[4];
        private byte[] _stationId = new byte[2];
        private byte[] _robotMac = new byte[6];
        private byte[] _commVersion = new byte[8];
        private byte[] _droppedPacketCount = new byte[2];
        private byte[] _totalPacketSent = new byte[2];
        private byte[] _averageRoundTrip = new byte[4];
        private byte[] _reservedData = new byte[6];
        private byte[] _battery = new byte[2];
        private byte[] _payLoadCRCChecksum = new byte[4];

        private uint _crc = 0;
        private bool _valid = false;

        /// <summary>
        /// Every field is left zero and IsValidPacket is false; the setters and Packet() build on
        /// this.
        /// </summary>
        public DSStatusResponse()
        {
            
        }

        /// <summary>
        /// A null buffer or one shorter than 50 bytes leaves the instance invalid with all fields
        /// zero. A longer buffer is accepted, and only its first 50 bytes are used.
        /// </summary>
        public DSStatusResponse(byte[] packet)
        {
            int index = 0;

            if (packet == null || packet.Length < _rawPacket.Length)
            {
                this._valid = false;
                return;
            }
            
            CopyArray(packet, _rawPacket, 0);

            CopyArray(packet, _packetIndex, index);
            index += _packetIndex.Length;
            CopyArray(packet, _status, index);
            index += _status.Length;
            _errorReport = packet[index];
            index++;
            CopyArray(packet, _teamId, index);
            index += _teamId.Length;
            CopyArray(packet, _robotIp, index);
            index += _robotIp.Length;
            CopyArray(packet, _stationId, index);
            index += _stationId.Length;
            CopyArray(packet, _robotMac, index);
            index += _robotMac.Length;
            CopyArray(packet, _commVersion, index);
            index += _commVersion.Length;
            CopyArray(packet, _droppedPacketCount, index);
            index += _droppedPacketCount.Length;
            CopyArray(packet, _totalPacketSent, index);
            index += _totalPacketSent.Length;
            CopyArray(packet, _averageRoundTrip, index);
            index += _averageRoundTrip.Length;
            CopyArray(packet, _reservedData, index);
            index += _reservedData.Length;
            CopyArray(packet, _battery, index);
            index += _battery.Length;
            // Offsets 42 to 45 are not read into any field.
            index += 4;
            CopyArray(packet, _payLoadCRCChecksum, index);

            // Check CRC
            this._valid = true;

            // The packet starts valid and becomes invalid at the first CRC byte that differs.
            byte[] computedCRC = new byte[4];
            Crc32 crc = new Crc32();

            // This writes into the caller's array, so afterwards the caller's buffer no longer
            // holds the received CRC, though RawPacket and _payLoadCRCChecksum still do. The hash
            // thus covers the packet with its CRC slot zeroed.
            packet[49] = 0;
            packet[48] = 0;
            packet[47] = 0;
            packet[46] = 0;

            // Only the first 50 bytes are hashed, so bytes past offset 49 in a longer buffer do
            // not change the result.
            byte[] hashInput = new byte[_rawPacket.Length];
            CopyArray(packet, hashInput, 0);
            computedCRC = crc.ComputeHash(hashInput);

            // The comparison is byte by byte, in the order ComputeHash returns the bytes.
            for (int crcCompareindex = 0; crcCompareindex < 4; crcCompareindex++)
                if (computedCRC[crcCompareindex] != _payLoadCRCChecksum[crcCompareindex])
                {
                    this._valid = false;
                    break;
                }

            index += _payLoadCRCChecksum.Length;
        }

        /// <summary>
        /// Returns the internal array itself, so changes made by the caller alter it.
        /// </summary>
        public byte[] RawPacket
        {
            get { return this._rawPacket; }
        }

        public bool IsValidPacket
        {
            get { return this._valid; }
        }

        public uint CRC
        {
            get { return this._crc; }
        }

        /// <summary>
        /// Read in host byte order from offsets 0 and 1.
        /// </summary>
        public ushort PacketIndex
        {
            get { return BitConverter.ToUInt16(this._packetIndex, 0); }
        }

        /// <summary>
        /// Each byte's hex digits are read as decimal digits: 0x12 and 0x34 give 12 + 34/100 =
        /// 12.34. A byte containing a hex letter, such as 0x1A, makes Convert.ToDecimal throw
        /// FormatException.
        /// </summary>
        public decimal Battery
        {
            get 
            {
                decimal batteryVolts = new decimal();

                batteryVolts = Convert.ToDecimal(_battery[0].ToString("x"));
                batteryVolts += (Convert.ToDecimal(_battery[1].ToString("x")) / (decimal)100.0);

                return batteryVolts;
            }
        }

        /// <summary>
        /// The eight bytes from offset 18 are decoded as ASCII, and any zero bytes become '\0'
        /// characters in the string.
        /// </summary>
        public string DSCommVersion
        {
            get 
            {
                string version = "";

                version = System.Text.Encoding.ASCII.GetString(_commVersion);

                return version;
            }
        }

        /// <summary>
        /// Skips four bytes after the battery field and writes the CRC at offsets 46 to 49, where
        /// the parser reads it.
        /// </summary>
        public byte[] Packet()
        {
            // No CRC is computed here. Offsets 46 to 49 get whatever _payLoadCRCChecksum holds,
            // which is zero on a default-constructed instance, and offsets 42 to 45 stay zero.
            byte[] packet = new byte[50];
            int index = 0;

            _packetIndex.CopyTo(packet, index);
            index += _packetIndex.Length;
            _status.CopyTo(packet, index);
            index += _status.Length;
            packet[index] = _errorReport;
            index++;
            _teamId.CopyTo(packet, index);
            index += _teamId.Length;
            _robotIp.CopyTo(packet, index);
            index += _robotIp.Length;
            _stationId.CopyTo(packet, index);
            index += _stationId.Length;
            _robotMac.CopyTo(packet, index);
            index += _robotMac.Length;
            _commVersion.CopyTo(packet, index);
            index += _commVersion.Length;
            _droppedPacketCount.CopyTo(packet, index);
            index += _droppedPacketCount.Length;
            _totalPacketSent.CopyTo(packet, index);
            index += _totalPacketSent.Length;
            _averageRoundTrip.CopyTo(packet, index);
            index += _averageRoundTrip.Length;
            _reservedData.CopyTo(packet, index);
            index += _reservedData.Length;
            _battery.CopyTo(packet, index);
            index += _battery.Length;
            index += 4;
            _payLoadCRCChecksum.CopyTo(packet, index);
            index += _payLoadCRCChecksum.Length;

            return packet;
        }

        /// <summary>
        /// Uses the same codes as the control request: 82 is red, 66 is blue, and anything else
        /// reads as INVALID. The setter ignores other values.
        /// </summary>
        public int AllianceType
        {
            get
            {
                int type = Convert.ToInt32(_stationId[0]);

                switch (type)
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
        /// Byte 11 holds the station as the code of its digit character, so 2 is stored as 50; a
        /// non-digit byte makes the getter throw FormatException.
        /// </summary>
        public int StationNumber
        {
            get 
            {
                char c = Convert.ToChar(_stationId[1]);
                
                return Convert.ToInt32(c.ToString()); 
            }
            set
            {
                if (value == (int)StationType.RED1 || value == (int)StationType.RED2 || value == (int)StationType.RED3)
                {
                    _stationId[1] = Convert.ToByte(Convert.ToChar(value.ToString()));
                }
            }
        }

        /// <summary>
        /// The getter builds a new DSStatusInfo on every call, so changing the returned object has
        /// no effect here. Assign it back through the setter to change the status byte.
        /// </summary>
        public DSStatusInfo DSSStatus
        {
            get
            {
                DSStatusInfo dsStatus = new DSStatusInfo();

                if ((_status[0] & BIT_MASK_ENABLED) == BIT_MASK_ENABLED)
                {
                    dsStatus.Enabled = true;
                }
                else
                {
                    dsStatus.Enabled = false;    
                }

                if ((_status[0] & BIT_MASK_ACTIVE) == BIT_MASK_ACTIVE)
                {
                    dsStatus.LinkActive = true;
                }
                else
                {
                    dsStatus.LinkActive = false;
                }

                if ((_status[0] & BIT_MASK_COMPETITION) == BIT_MASK_COMPETITION)
                {
                    dsStatus.Competition = true;
                }
                else
                {
                    dsStatus.Competition = false;
                }

                if ((_status[0] & BIT_MASK_PC) == BIT_MASK_PC)
                {
                    dsStatus.PCPresent = true;
                }
                else
                {
                    dsStatus.PCPresent = false;
                }

                if ((_status[0] & BIT_MASK_AUTO) == BIT_MASK_AUTO)
                {
                    dsStatus.Auto = true;
                }
                else
                {
                    dsStatus.Auto = false;
                }

                // EStop is inverted: a set 0x40 bit means not pressed, and the setter below clears
                // the bit when EStop is pressed.
                if ((_status[0] & BIT_MASK_ESTOP) == BIT_MASK_ESTOP)
                {
                    dsStatus.EStopPressed = false;
                }
                else
                {
                    dsStatus.EStopPressed = true;
                }
                                                      
                return dsStatus; 
            }
            set 
            {
                byte bComplement = 0;

                if (value.Auto)
                {
                    _status[0] = (byte)(_status[0] | BIT_MASK_AUTO);
                }
                else
                {
                    bComplement = (byte)(~BIT_MASK_AUTO);
                    _status[0] = (byte)(_status[0] & bComplement);
                }

                if (value.Competition)
                {
                    _status[0] = (byte)(_status[0] | BIT_MASK_COMPETITION);
                }
                else
                {
                    bComplement = (byte)(~BIT_MASK_COMPETITION);
                    _status[0] = (byte)(_status[0] & bComplement);
                }

                if (value.Enabled)
                {
                    _status[0] = (byte)(_status[0] | BIT_MASK_ENABLED);
                }
                else
                {
                    bComplement = (byte)(~BIT_MASK_ENABLED);
                    _status[0] = (byte)(_status[0] & bComplement);
                }

                if (value.EStopPressed)
                {
                    bComplement = (byte)(~BIT_MASK_ESTOP);
                    _status[0] = (byte)(_status[0] & bComplement);
                }
                else
                {
                    _status[0] = (byte)(_status[0] | BIT_MASK_ESTOP);
                }

                if (value.LinkActive)
                {
                    _status[0] = (byte)(_status[0] | BIT_MASK_ACTIVE);
                }
                else
                {
                    bComplement = (byte)(~BIT_MASK_ACTIVE);
                    _status[0] = (byte)(_status[0] & bComplement);
                }

                if (value.PCPresent)
                {
                    _status[0] = (byte)(_status[0] | BIT_MASK_PC);
                }
                else
                {
                    bComplement = (byte)(~BIT_MASK_PC);
                    _status[0] = (byte)(_status[0] & bComplement);
                }
            }
        }

        /// <summary>
        /// Builds dotted decimal from offsets 6 to 9 in wire order, so bytes 10, 0, 0, 2 give
        /// 10.0.0.2.
        /// </summary>
        public string RobotIP
        {
            get 
            {
                string ip = "";

                ip = _robotIp[0].ToString() + "." + _robotIp[1].ToString() + "." + _robotIp[2].ToString() + "." + _robotIp[3].ToString();
                return ip; 
            }
        }

        /// <summary>
        /// Joins byte 0 in decimal with byte 1 padded to two digits: 12 and 34 give 1234, while 0
        /// and 5 give "005", which parses to 5. A second byte above 99 adds a third digit, so 1 and
        /// 100 give 1100.
        /// </summary>
        public int TeamID
        {
            get 
            {
                string teamId = "";

                teamId = this._teamId[0].ToString() + this._teamId[1].ToString("d2");

                int teamCount = 0;
                int.TryParse(teamId, out teamCount);

                return teamCount; 
            }         
        }

        /// <summary>
        /// Produces hyphen-separated uppercase hex, for example 01-02-0A-0B-0C-0D.
        /// </summary>
        public string RobotMAC
        {
            get 
            {
                return BitConverter.ToString(_robotMac); 
            }
        }

        public byte ErrorReport
        {
            get { return _errorReport; }
        }

        /// <summary>
        /// The wire value is big-endian and unsigned; the swapped bits are read back as ushort.
        /// </summary>
        public ushort DroppedPacketCount
        {
            get 
            {
                short shortVal = 0;

                try
                {
                    // Bytes 0x01, 0x02 give 0x0102 = 258. Bytes 0xFF, 0xFE give -2 as a short,
                    // which the unchecked cast turns into 65534.
                    shortVal = BitConverter.ToInt16(_droppedPacketCount, 0);
                    shortVal = IPAddress.NetworkToHostOrder(shortVal);
                    
                    return unchecked((ushort)shortVal);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Decoded the same way as DroppedPacketCount, from offsets 28 and 29.
        /// </summary>
        public ushort TotalPacketSent
        {
            get 
            {
                short shortVal = 0;

                try
                {
                    shortVal = BitConverter.ToInt16(_totalPacketSent, 0);
                    shortVal = IPAddress.NetworkToHostOrder(shortVal);

                    return unchecked((ushort)shortVal);
                }
                catch (Exception)
                {
                    return 0;
                }               
            }
        }

        public decimal AverageRoundTrip
        {
            get 
            {
                int intVal = 0;

                try
                {
                    // The big-endian 32-bit value is divided by 65535 using integer division
                    // before the decimal conversion, so the fraction is dropped: 131072 gives 2
                    // and 65534 gives 0.
                    intVal = BitConverter.ToInt32(_averageRoundTrip, 0);
                    intVal = IPAddress.NetworkToHostOrder(intVal);

                    return (decimal)(intVal / 65535);
                }
                catch (Exception)
                {
                    return (decimal)(0.0);
                }
            }
        }



        /// <summary>
        /// Copies to.Length bytes starting at from[index]; the constructor checks the 50-byte
        /// minimum before any call.
        /// </summary>
        private void CopyArray(byte[] from, byte[] to, int index)
        {
            for (int i = 0; i < to.Length; i++)
            {
                to[i] = from[index + i];
            }
        }
    }    
}
