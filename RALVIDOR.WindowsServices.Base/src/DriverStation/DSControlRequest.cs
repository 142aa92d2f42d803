/*
 * Builds a UDP control packet for a driver station: a 22-byte fixed header followed by the bytes
 * of each tag. The match-wide values (tournament level, match and play numbers, field clock,
 * remaining time, comm version) are static, so every request shares them. Alliance, station, mode
 * flags, packet index and tags belong to each instance. Packet folds the mode flags into the
 * control byte through SetControlByte, then writes the fields in a fixed order with multi-byte
 * values reversed into big-endian; DSSend calls it and then advances PacketIndex.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.WindowsServices.Base.DriverStation.Tags;
using System;
using System.Collections.Generic;

namespace RALVIDOR.WindowsServices.Base.DriverStation
{
	public class DSControlRequest
    {
        /// <summary>
        /// SetControlByte sets or clears only the three masked bits in place, so any other bit
        /// keeps its earlier value; the byte starts at 0.
        /// </summary>
        private byte controlByte;
        private byte requestByte;
        public static TournamentLevel TournamentLevel { get; set; }
        public static DateTime FieldTime { get; set; }
        public static int MatchNumber { get; set; }
        public static int PlayNumber { get; set; }
        // Represents the time remaining according to RALVIDOR for the current match.
        public static ushort RemainingTime { get; set; }
        public static byte CommVersion { get; set; }
        public List<UDPTagBase> UDPTags { get; } = new List<UDPTagBase>();
        public ushort PacketIndex { get; set; }
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }
        public bool NotEStopped { get; set; }
        public bool Enable { get; set; }
        public bool Auto { get; set; }
        public byte BIT_MASK_AUTO = 0b_0000_0010;
        public byte BIT_MASK_ENABLED = 0b_0000_0100;
        public byte BIT_MASK_ESTOP = 0b_1000_0000;

        public byte[] Packet()
		{
            // Each tag's bytes are read once and kept, so the buffer can be sized exactly and the
            // same arrays are the ones copied after the header.
            List<byte[]> TagDataArrays = new List<byte[]>();

            int totalDataLength = 0;
            foreach (var item in UDPTags)
            {
                var tagData = item.TagData;
                totalDataLength += tagData.Length;
                TagDataArrays.Add(tagData);
            }

            // 22 = 2 packet index + 1 comm version + 1 control + 1 request + 1 station + 1
            // tournament level + 2 match number + 1 play number + 4 microseconds + 6 date and time
            // bytes + 2 remaining time.
            byte[] sendBytes = new byte[22 + totalDataLength];

            SetControlByte();
            int index = 0;

            byte[] packetIndexBytes = BitConverter.GetBytes(PacketIndex);
            // BitConverter uses host byte order, so reversing gives big-endian on little-endian
            // hosts; for example, index 258 is sent as 0x01 0x02.
            Array.Reverse(packetIndexBytes);
            packetIndexBytes.CopyTo(sendBytes, index);
            index += packetIndexBytes.Length;

            sendBytes[index] = CommVersion;
            index += 1;
            sendBytes[index] = controlByte;
            index += 1;
            sendBytes[index] = requestByte;
            index += 1;

            switch (Alliance)
            {
                case AllianceType.Red:
                    // A Station whose integer value is 1 gives 0 for Red and 3 for Blue. Any other
                    // alliance leaves the byte at 0, but the index still advances.
                    sendBytes[index] = (byte)((int)Station - 1);
                    break;
                case AllianceType.Blue:
                    sendBytes[index] = (byte)((int)Station + 2);
                    break;
                default:
                    break;
            }
            index += 1;
            sendBytes[index] = (byte)TournamentLevel;
            index += 1;
            // The match number is cast to short, so values above 32767 wrap; the play number below
            // keeps only its low byte.
            byte[] matchNumberBytes = BitConverter.GetBytes((short)MatchNumber);
            Array.Reverse(matchNumberBytes);
            matchNumberBytes.CopyTo(sendBytes, index);
            index += matchNumberBytes.Length;
            sendBytes[index] = (byte)PlayNumber;
            index += 1;

            // Only the part below one second is sent, as big-endian microseconds (250 ms becomes
            // 250000); seconds through year follow as single bytes, with the year stored as an
            // offset from 1900.
            byte[] fieldMicroSecBytes = BitConverter.GetBytes(FieldTime.Millisecond * 1000);
            Array.Reverse(fieldMicroSecBytes);
            fieldMicroSecBytes.CopyTo(sendBytes, index);
            index += fieldMicroSecBytes.Length;
            sendBytes[index] = (byte)(FieldTime.Second);
            index += 1;
            sendBytes[index] = (byte)(FieldTime.Minute);
            index += 1;
            sendBytes[index] = (byte)(FieldTime.Hour);
            index += 1;
            sendBytes[index] = (byte)(FieldTime.Day);
            index += 1;
            sendBytes[index] = (byte)(FieldTime.Month);
            index += 1;
            sendBytes[index] = (byte)(FieldTime.Year - 1900);
            index += 1;

            byte[] remainingTimeBytes = BitConverter.GetBytes(RemainingTime);
            Array.Reverse(remainingTimeBytes);
            remainingTimeBytes.CopyTo(sendBytes, index);
            index += remainingTimeBytes.Length;

            foreach (var item in TagDataArrays)
            {
                item.CopyTo(sendBytes, index);
                index += item.Length;
            }

            return sendBytes;
        }

        private void CopyArray(byte[] from, byte[] to, int index)
        {
            for (int i = 0; i < to.Length; i++)
            {
                to[i] = from[index + i];
            }
        }

        private void SetControlByte()
		{
            byte tempByte = 0;

            if (Auto)
            {
                controlByte = (byte)(controlByte | BIT_MASK_AUTO);
            }
            else
            {
                tempByte = (byte)(~BIT_MASK_AUTO);
                controlByte = (byte)(controlByte & tempByte);
            }

            if (Enable)
			{
                controlByte = (byte)(controlByte | BIT_MASK_ENABLED);
            }
			else
			{
                tempByte = (byte)(~BIT_MASK_ENABLED);
                controlByte = (byte)(controlByte & tempByte);
            }

            // The E-stop bit is the inverse of this flag, so a request left with NotEStopped false
            // sends E-stop set (0x80); with Auto, Enable and NotEStopped all true the byte is
            // 0x06.
            if (NotEStopped)
            {
                tempByte = (byte)(~BIT_MASK_ESTOP);
                controlByte = (byte)(controlByte & tempByte);
            }
            else
			{
                controlByte = (byte)(controlByte | BIT_MASK_ESTOP);
            }
        }
    }
}
