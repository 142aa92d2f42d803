/*
 * Carries driver station version information in both directions. Reading SectionData packs each
 * usable string in ValidVersions back to back, each as a length byte plus its ASCII bytes, and
 * returns null if none qualify. Setting it decodes the payload as ASCII. A shared regex then pulls
 * out a bad, good or preferred status and the version text after it into CurrentStatus and
 * CurrentVersion.
 */
using RALVIDOR.Common.Base.Enums;
using Microsoft.Extensions.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    public class TCPTagVersion : TCPTagBase
    {
        //Byte (offset) 	            Contents description 	                Example
        //0 (0)                 Number of version strings that follow. 	0x02
        //[1...x]                 String length to follow. 	            0x36
        //[2...x + 1] 	        Version 	                            “<bad>DS version: 18.0.0f1”
        //[x + 1...y] 	        String length to follow. 	            0x08
        //[x + 2...y + 1] 	    Firmware 	                            “Version 3”
        private static string regExSplitPattern = @"(\<(?<status>bad|good|preferred)\>)(?<version>.*)";
        /// <summary>
        /// Built once in the static constructor and shared by all instances. The pattern is not
        /// anchored, so any prefix, such as a leading length byte, is skipped.
        /// </summary>
        private static Regex regExSplit = null;

        static TCPTagVersion()
        {
            regExSplit = new Regex(regExSplitPattern);
        }
        public TCPTagVersion()
        {
            ValidVersions = new List<string>();
        }

        public ICollection<string> ValidVersions { get; private set; }
        public VersionStatus CurrentStatus { get; set; }
        public string CurrentVersion { get; set; }

        public override byte[] SectionData
        {
            get
            {
                logger.LogTrace("get VersionInfo: {0} {1} {2}", TagType, CurrentStatus, CurrentVersion);

                byte[] buf = null;

                int dataLength = 0;
                foreach (string versionString in ValidVersions)
                {
                    // This sizing pass and the copy pass below must use the same filter, or the
                    // buffer size and the bytes written would not match; blank or over-length
                    // entries are dropped.
                    if (!string.IsNullOrWhiteSpace(versionString) && versionString.Length <= MAX_STRING_LENGTH)
                    {
                        dataLength += (versionString.Length + 1);
                    }
                }

                if (dataLength > 0)
                {
                    buf = new byte[dataLength];
                    int index = 0;
                    foreach (string versionString in ValidVersions)
                    {
                        if (!string.IsNullOrWhiteSpace(versionString) && versionString.Length <= MAX_STRING_LENGTH)
                        {
                            // Example: entries "1.0" and "2.1b" give 03 and three bytes, then 04
                            // and four bytes, 9 bytes in all.
                            buf[index] = (byte)versionString.Length;
                            Encoding.ASCII.GetBytes(versionString).CopyTo(buf, (index + 1));
                            index += versionString.Length + 1;
                        }
                    }
                }
                return buf;
            }
            set
            {
                if (value != null)
                {
                    string inputVersionStatus = new string(Encoding.ASCII.GetChars(value));

                    try
                    {
                        MatchCollection matches = regExSplit.Matches(inputVersionStatus);
                        // For input "<good>1.2" the status is "good" and the version is "1.2".
                        // TryParse succeeds only if VersionStatus has a member with that exact
                        // name; otherwise the status becomes unknown.
                        if (Enum.TryParse(matches[0].Groups["status"].Value, out VersionStatus status))
                        {
                            CurrentStatus = status;
                        }
                        else
                        {
                            CurrentStatus = VersionStatus.unknown;
                        }
                        CurrentVersion = matches[0].Groups["version"].Value;
                    }
                    catch (Exception ex)
                    {
                        // When nothing matches, matches[0] throws. The exception is logged here,
                        // and CurrentStatus and CurrentVersion keep their previous values.
                        logger.LogDebug(ex, "TCPTagVersion invalid section data!");
                    }
                    logger.LogTrace("set VersionInfo: {0} {1} {2}", TagType, CurrentStatus, CurrentVersion);
                }
            }
        }
    }
}
