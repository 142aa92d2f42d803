/*
 * Contract for the FCUI serial link. It configures, opens and closes the port, then sends strings
 * or bytes, LCD text, button states and pings.
 */
using System.IO.Ports;

namespace RALVIDOR.Match.Module.Services
{
    public interface IFCUIService
    {
        void SetPortComm(string portName, int baudRate, int dataBits, StopBits stopBits, Parity parity);
        SerialPort SerialPort
        {
            get;
        }
        bool IsOpen();

        void OpenPort();
        void ClosePort();

        int Baud
        {
            get;
            set;
        }

        string ComPort
        {
            get;
            set;
        }

        void SendData(string data);

        void SendData(byte[] data);

        void SendLCDData(int lcdNumber, string dataToSend);

        void SendButtonData(int button, ButtonState buttonState);

        void SendPing();
    }

    /// <summary>
    /// The values are explicit and don't follow declaration order: Off is 1, On 2, Blink 3, and an
    /// int cast yields these.
    /// </summary>
    public enum ButtonState
    {
        On = 2,
        Off = 1,
        Blink = 3
    }
}
