/*
 * Decodes one driver station status datagram: an 8-byte header, then optional length-prefixed
 * tags. The header holds packet index, comm version, status bits, team number and battery voltage.
 * ProcessPacket fills the header properties and appends to the tag list without clearing it;
 * DSReceive creates a new instance for each datagram. The metric properties look up the
 * comms-metrics or laptop-info tag in that list and return 0 when it is absent.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.WindowsServices.Base.DriverStation.Tags;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.WindowsServices.Base.DriverStation
{
    public class DSStatusResponse
    {

        /// <summary>
        /// Length of the fixed header; every byte beyond it is parsed as tags.
        /// </summary>
        private static readonly int FIXED_PACKET_LENGTH = 8;
        ILogger logger;
        /// <summary>
        /// Tags are kept in packet order, and several tags of the same type are all added.
        /// </summary>
        List<UDPTagBase> udpTags = new List<UDPTagBase>();


        public ushort PacketIndex { get; set; }
        public byte CommVersion { get; set; }
        public bool IsEStopped { get; set; }
        public bool RobotCommsActive { get; set; }
        public bool RadioPing { get; set; }
        public bool RIOPing { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsAuto { get; set; }
        public bool Brownout { get; set; }
        public short TeamNumber { get; set; }
        public decimal RobotBattery { get; set; }

        /// <summary>
        /// E-stop overrides everything; otherwise enabled picks Auto or Tele and disabled picks the
        /// matching Disabled state.
        /// </summary>
        public MonitorStatusType MonitorStatus
        {
            get
            {
                MonitorStatusType robotStatus = MonitorStatusType.Unknown;
                if (IsEStopped)
                {
                    robotStatus = MonitorStatusType.EStopped;
                }
                else if (IsEnabled)
                {
                    robotStatus = IsAuto ? MonitorStatusType.EnabledAuto : MonitorStatusType.EnabledTeleop;
                }
                else //Not Enabled
                {
                    robotStatus = IsAuto ? MonitorStatusType.DisabledAuto : MonitorStatusType.DisabledTeleop;
                }
                return robotStatus;
            }
        }

        public int LostPackets
        {
            get
            {
                int lost = 0;
                // SingleOrDefault throws InvalidOperationException when the packet carried more
                // than one comms-metrics tag. The cast relies on CreateUDPTagObject returning a
                // UDPTagCommsMetrics for that type; SentPackets and AverageTripTime repeat this
                // lookup.
                UDPTagCommsMetrics commsMetrics = (UDPTagCommsMetrics)udpTags.SingleOrDefault(y => y.TagType == UDPDSTags.CommsMetrics);
                if (commsMetrics != null)
                {
                    lost = commsMetrics.LostPackets;
                }
                return lost;
            }
        }

        public int SentPackets
        {
            get
            {
                int sent = 0;
                UDPTagCommsMetrics commsMetrics = (UDPTagCommsMetrics)udpTags.SingleOrDefault(y => y.TagType == UDPDSTags.CommsMetrics);
                if (commsMetrics != null)
                {
                    sent = commsMetrics.SentPackets;
                }
                return sent;
            }
        }
        public byte AverageTripTime
        {
            get
            {
                byte tripTime = 0;
                UDPTagCommsMetrics commsMetrics = (UDPTagCommsMetrics)udpTags.SingleOrDefault(y => y.TagType == UDPDSTags.CommsMetrics);
                if (commsMetrics != null)
                {
                    tripTime = commsMetrics.AverageTripTime;
                }
                return tripTime;
            }
        }
        public byte LaptopBatteryPercent
        {
            get
            {
                byte batteryPercent = 0;
                // Same lookup against the laptop-info tag, also used by LaptopCPUPercent; a
                // missing tag gives 0, and a duplicate throws.
                UDPTagLaptopInfo laptopInfo = (UDPTagLaptopInfo)udpTags.SingleOrDefault(y => y.TagType == UDPDSTags.LaptopInfo);
                if (laptopInfo != null)
                {
                    batteryPercent = laptopInfo.BatteryPercent;
                }
                return batteryPercent;
            }
        }
        public byte LaptopCPUPercent
        {
            get
            {
                byte cpuPercent = 0;
                UDPTagLaptopInfo laptopInfo = (UDPTagLaptopInfo)udpTags.SingleOrDefault(y => y.TagType == UDPDSTags.LaptopInfo);
                if (laptopInfo != null)
                {
                    cpuPercent = laptopInfo.CPUPercent;
                }
                return cpuPercent;
            }
        }

        public List<UDPTagBase> UDPTags
        {
            get { return udpTags; }
        }

        public DSStatusResponse(ILogger loggerParam)
        {
            logger = loggerParam;
        }

        public void ProcessPacket(byte[] packet)
        {
            // Packets shorter than the header are ignored, and every property keeps its default.
            if (packet.Length >= 8)
            {
                // packet index is the 2 byte u16 packet index.
                Array.Reverse(packet, 0, 2);
                // The bytes are reversed in place in the caller's array, as are the team number
                // and voltage bytes, so running ProcessPacket twice on one array decodes them
                // wrongly.
                PacketIndex = BitConverter.ToUInt16(packet, 0);
                CommVersion = packet[2];

                // Bit 0x01 is not read. Bits 0x02, 0x04 and 0x80 sit where DSControlRequest puts
                // its auto, enabled and E-stop masks.
                byte statusBits = packet[3];
                if ((statusBits & 0x02) == 0x02)
                {
                    IsAuto = true;
                }
                else
                {
                    IsAuto = false;
                }
                if ((statusBits & 0x04) == 0x04)
                {
                    IsEnabled = true;
                }
                else
                {
                    IsEnabled = false;
                }
                if ((statusBits & 0x08) == 0x08)
                {
                    RIOPing = true;
                }
                else
                {
                    RIOPing = false;
                }
                if ((statusBits & 0x10) == 0x10)
                {
                    RadioPing = true;
                }
                else
                {
                    RadioPing = false;
                }
                if ((statusBits & 0x20) == 0x20)
                {
                    RobotCommsActive = true;
                }
                else
                {
                    RobotCommsActive = false;
                }
                //Brownout B0/6 if 1 robot is browned out, 0 if robot isn't
                if ((statusBits & 0x40) == 0x40)
                {
                    Brownout = true;
                }
                else
                {
                    Brownout = false;
                }
                //EStop B0/7 if 1 EStop is active, 0 if EStop is not active
                if ((statusBits & 0x80) == 0x80)
                {
                    IsEStopped = true;
                }
                else
                {
                    IsEStopped = false;
                }
                Array.Reverse(packet, 4, 2);
                // The value is read unsigned and then cast to short, so values above 32767 become
                // negative.
                TeamNumber = (short)BitConverter.ToUInt16(packet, 4);
                Array.Reverse(packet, 6, 2);
                ushort voltageConverter = (BitConverter.ToUInt16(packet, 6));
                // Voltage is 8.8 fixed point: 0x0C80 = 3200 / 256 = 12.5 volts, rounded to two
                // decimal places.
                RobotBattery = Math.Round((Convert.ToDecimal(voltageConverter) / 256), 2);

                if (packet.Length > FIXED_PACKET_LENGTH)
                {
                    int index = FIXED_PACKET_LENGTH;
                    bool loop = true;
                    while (loop)
                    {
                        // A tag is a length byte counting the type byte plus data, then the type
                        // byte, then length - 1 data bytes. With fewer than 2 bytes left, the
                        // method throws; DSReceive catches and logs this and raises no event.
                        if(packet.Length - index >= 2)
						{
                            int tagLength = packet[index];
                            // An unknown type is logged, and its length byte is still used to skip
                            // it, so later tags are still read.
                            if (Enum.IsDefined(typeof(UDPDSTags), packet[index + 1]))
                            {
                                UDPTagBase udpTagData = UDPTagBase.CreateUDPTagObject((UDPDSTags)packet[index + 1]);
                                if (tagLength > 1)
                                {
                                    // A length of 1 means a type with no data, and SectionData
                                    // stays unset. A length that runs past the end of the packet
                                    // makes Array.Copy throw.
                                    byte[] tagData = new byte[tagLength - 1];
                                    Array.Copy(packet, index + 2, tagData, 0, tagData.Length);
                                    udpTagData.SectionData = tagData;
                                }
                                udpTags.Add(udpTagData);
                            }
                            else
                            {
                                logger.LogDebug(String.Format("Unknown tag type encountered :{0}", packet[index + 1]));
                            }
                            // Example: at index 8, a tag with length 3 fills bytes 8 to 11
                            // (length, type, two data bytes), and the next tag starts at 12.
                            // Reaching or passing the end stops the loop.
                            index = index + 1 + tagLength;
                            if (index >= packet.Length)
                            {
                                loop = false;
                            }
                        }
						else
						{
                            throw new DriverStationServiceException(String.Format("DSStatusResponse : Invalid tag data at index {0}", index));
						}
                    }
                }
            }
        }
    }
}
