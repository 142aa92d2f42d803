/*
 * Decodes a usage payload by skipping its first 3 bytes and reading the rest as ASCII. The text is
 * kept only if it starts with "V1"; otherwise an empty string is stored. Null, or a payload of 3
 * bytes or fewer, leaves UsageData unchanged, and reading SectionData throws.
 */
using System;
using System.Text;

namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    class TCPTagUsageData : TCPTagBase
    {
        public string UsageData { get; private set; }

        public TCPTagUsageData()
        { }
        public override byte[] SectionData
        {
            get => throw new NotImplementedException();
            set
            {
                if (value != null && value.Length > 3)
                {
                    string usageString = Encoding.ASCII.GetString(value, 3, value.Length - 3);
                    if (usageString.StartsWith("V1"))
                    {
                        UsageData = usageString;
                    }
                    else
                    {
                        UsageData = String.Empty;
                    }
                }
            }
        }
    }
}
