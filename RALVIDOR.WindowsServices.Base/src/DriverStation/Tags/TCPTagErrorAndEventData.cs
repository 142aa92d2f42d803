/*
 * Parses an error and event payload from the driver station into time-stamped log records. The
 * payload is a 4-byte big-endian message count; each message then has a 16-byte timestamp, a
 * 4-byte length and that many ASCII bytes. Every exception, including the method's own length
 * checks, is caught and logged. Records parsed before a failure stay in LogRecords.
 */
using RALVIDOR.Common;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Text;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    class TCPTagErrorAndEventData : TCPTagBase
    {
        public List<DSTimeStampedLog> LogRecords { get; private set; }

        public TCPTagErrorAndEventData()
        {
            LogRecords = new List<DSTimeStampedLog>();
        }

        public override byte[] SectionData
        {
            get => throw new NotImplementedException();
            set
            {
                try
                {
                    int index = 0;
                    if (value == null || value.Length < 4)
                    {
                        throw new DriverStationServiceException("TCPTagErrorAndEventData: Invalid SectionData length");
                    }
                    // The bytes are reversed in place, so the caller's array changes. For example,
                    // 00 00 00 02 gives 2 messages; a negative count runs no iterations.
                    Array.Reverse(value, index, 4);
                    int numMessages = BitConverter.ToInt32(value, index);
                    index += 4;

                    logger.LogTrace(String.Format("ErrorAndEventData: {0} messages to process", numMessages));


                    for (int i = 0; i < numMessages; i++)
                    {
                        // 20 = 8 bytes of whole seconds + 8 skipped bytes + a 4-byte length: the
                        // least any message needs before its text.
                        if (value.Length - index < 20)
                        {
                            throw new DriverStationServiceException(String.Format("TCPTagErrorAndEventData: Invalid message header at index {0}", index));
                        }
                        //converting from TCP Timestamp to DateTime.
                        Array.Reverse(value, index, 8);
                        Int64 timeStampSeconds = BitConverter.ToInt64(value, index);
                        index += 8;
                        // Only the whole-second half of the timestamp is used, so record times are
                        // truncated to the second.
                        index += 8; //Last 8 bytes of tcp timestamp.
                        Array.Reverse(value, index, 4);
                        int messageLength = BitConverter.ToInt32(value, index);
                        index += 4;
                        // A length that would read past the end of the payload is rejected before
                        // any text is decoded.
                        if (messageLength < 0 || messageLength > value.Length - index)
                        {
                            throw new DriverStationServiceException(String.Format("TCPTagErrorAndEventData: Invalid message length {0} at index {1}", messageLength, index));
                        }

                        DSTimeStampedLog tsLog = new DSTimeStampedLog
                        {
                            TimeStamp = (new DateTime(1904, 1, 1).AddSeconds(timeStampSeconds)),
                            LogMessage = Encoding.ASCII.GetString(value, index, messageLength)
                        };

                        index += messageLength;

                        LogRecords.Add(tsLog);

                        logger.LogTrace("ErrorAndEventData TimeStamp: {0} LogMessage: {1}", tsLog.TimeStamp, tsLog.LogMessage);
                    }
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, "Error processing ErrorAndEventData");
                }
            }
        }
    }
}
