/*
 * Stands in for the FCUI serial service without hardware. Every send and port method does nothing
 * and IsOpen always reports true. Baud and ComPort return fixed values and ignore anything
 * assigned to them.
 */
using System.IO.Ports;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Logging;

namespace RALVIDOR.Match.Module.Services
{
    public class MockFCUIService : IFCUIService
    {
        #region IFCUIService Members

        public void SetPortComm(string portName, int baudRate, int dataBits, StopBits stopBits, Parity parity)
        {
            
        }

        public SerialPort SerialPort
        {
            // Each read returns a new, unopened SerialPort with default settings, so changes made
            // to it are not kept between reads.
            get { return new SerialPort(); }
        }

        public bool IsOpen()
        {
            return true;
        }

        public void OpenPort()
        {
            
        }

        public void ClosePort()
        {
            
        }

        

        public int Baud
        {
            get { return 19200; }
            set { }
        }

        public string ComPort
        {
            get { return "COM3"; }
            set { }
        }

        public void SendData(string data)
        {
            
        }

        public void SendData(byte[] data)
        {
            
        }

        public void SendLCDData(int lcdNumber, string dataToSend)
        {
        }

        public void SendButtonData(int button, ButtonState buttonState)
        {
        }

        public void SendPing()
        {
            
        }

        #endregion
    }
}
