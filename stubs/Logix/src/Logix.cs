// Stand-in for the Logix library (field PLC access over EtherNet/IP), used by RALVIDOR.Match.Module's
// PLCService. The PLC link is not rebuilt: Connect reports that no controller can be reached, and tag reads and
// writes fail with the same error, so the caller logs the failure and carries on as it does when the PLC is down.
using System;
using System.Collections;

namespace Logix
{
    public class ControllerEventArgs : EventArgs
    {
    }

    /// <summary>Passed to Tag.Changed with the new and the previous value.</summary>
    public class DataChangeEventArgs : EventArgs
    {
        public object Value { get; set; }
        public object PreValue { get; set; }
    }

    public class Controller
    {
        private const int NotConnected = -1;
        private const string NotConnectedText = "No PLC library: the Logix stand-in cannot reach a controller";

        public Controller(string ipAddress, string path)
        {
        }

        public int ErrorCode { get; private set; }
        public string ErrorString { get; private set; } = "";
        public bool IsConnected { get { return false; } }

        public int Connect()
        {
            return Fail();
        }

        public int ReadTag(Tag tag)
        {
            return Fail(tag);
        }

        public int WriteTag(Tag tag)
        {
            return Fail(tag);
        }

        public int GroupRead(TagGroup group)
        {
            foreach (Tag tag in group.Tags) Fail(tag);
            return Fail();
        }

        private int Fail(Tag tag = null)
        {
            ErrorCode = NotConnected;
            ErrorString = NotConnectedText;
            if (tag != null)
            {
                tag.ErrorCode = NotConnected;
                tag.ErrorString = NotConnectedText;
            }
            return NotConnected;
        }
    }

    public class Tag
    {
        public enum ATOMIC { BOOL, DINT }

        public Tag(Controller controller, string name, ATOMIC type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }
        public ATOMIC Type { get; private set; }
        public object Value { get; set; }
        public int ErrorCode { get; internal set; }
        public string ErrorString { get; internal set; } = "";
        /// <summary>0xC0 is the "good" quality; the stand-in never reads a value, so it stays 0.</summary>
        public int QualityCode { get; internal set; }

        /// <summary>Raised with DataChangeEventArgs when a read brings a new value; never raised here.</summary>
        public event EventHandler Changed;
    }

    public class TagGroup
    {
        public TagGroup(Controller controller)
        {
        }

        public ArrayList Tags { get; } = new ArrayList();

        public void AddTag(Tag tag)
        {
            Tags.Add(tag);
        }
    }
}
