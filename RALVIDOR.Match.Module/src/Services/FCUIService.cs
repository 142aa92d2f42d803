/*
 * Drives the FCUI box over a serial line. The two-argument constructor builds and configures a
 * SerialPort from application settings, the send methods write text frames to it, and characters
 * coming back become FCUIButtonPressed events on the event aggregator. SendData and SendPing open
 * the port themselves when it is closed. Changing Baud or ComPort closes the port, so the new
 * value applies on the next open. Failures are logged; OpenPort, SetPortComm and the send paths
 * also rethrow them wrapped in ApplicationException.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Composite.Logging;
using Microsoft.Practices.Composite.Events;
using RALVIDOR.Match.Module.Events;
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public class FCUIService : IFCUIService, IDisposable
    {
        private ILoggerFacade _logger;
        private IEventAggregator _eventAggregator;
        private SerialPort _serialPort;
        /// <summary>
        /// Read from settings when the object is created; the constructor, and later the ComPort
        /// and Baud setters, copy them onto the port.
        /// </summary>
        private string _comPort = Settings.Default.FCUIComPort;
        private int _baud = Settings.Default.FCUIBaudRate;

        #region IFCUIService Implementation
        /// <summary>
        /// Leaves the port, the logger and the event aggregator unassigned; only the two-argument
        /// constructor prepares a port.
        /// </summary>
        public FCUIService()
        {
            
        }

        public FCUIService(ILoggerFacade logger, IEventAggregator eventAggregator)
        {
            _logger = logger;
            _eventAggregator = eventAggregator;
            try
            {
                _serialPort = new SerialPort();
                _serialPort.PortName = _comPort;
                _serialPort.BaudRate = _baud;
                int dataBits = 8;
                dataBits = Settings.Default.FCUIDataBits;
                _serialPort.DataBits = dataBits;
                string stopBits = "1";
                stopBits = Settings.Default.FCUIStopBits;
                // The setting is text; "0" and any unrecognised value both fall back to one stop
                // bit, and only "1.5" and "2" select something else.
                switch (stopBits)
                {
                    case "1":
                        _serialPort.StopBits = StopBits.One;
                        break;
                    case "0":
                        _serialPort.StopBits = StopBits.One;
                        break;
                    case "1.5":
                        _serialPort.StopBits = StopBits.OnePointFive;
                        break;
                    case "2":
                        _serialPort.StopBits = StopBits.Two;
                        break;
                    default:
                        _serialPort.StopBits = StopBits.One;
                        break;
                }
                string parity = "N";
                parity = Settings.Default.FCUIParity;
                // Single-letter codes N, E, M, O and S choose the parity; any other text falls
                // back to none.
                switch (parity)
                {
                    case "N":
                        _serialPort.Parity = Parity.None;
                        break;
                    case "E":
                        _serialPort.Parity = Parity.Even;
                        break;
                    case "M":
                        _serialPort.Parity = Parity.Mark;
                        break;
                    case "O":
                        _serialPort.Parity = Parity.Odd;
                        break;
                    case "S":
                        _serialPort.Parity = Parity.Space;
                        break;
                    default:
                        _serialPort.Parity = Parity.None;
                        break;
                }
                _serialPort.Handshake = Handshake.None;
                // A threshold of 1 raises DataReceived as soon as one byte arrives, so a button
                // press is reported without waiting for more input.
                _serialPort.ReceivedBytesThreshold = 1;

                _serialPort.DataReceived += new SerialDataReceivedEventHandler(_serialPort_DataReceived);
            }
            catch (Exception ex)
            {
                // Setup errors are only logged, so the service is still constructed with whatever
                // settings were applied before the failure.
                _logger.Log("Error trying to set up the com port for communication with the FCUI Box: "
                    + ex.Message, Category.Exception, Priority.High);
            }
        }

        public void SetPortComm(string portName, int baudRate, int dataBits, StopBits stopBits, Parity parity)
        {
            try
            {
                // An open port is closed first because SerialPort rejects a port name change while
                // open; it is not reopened here, so the next send opens it with the new values.
                if (_serialPort.IsOpen)
                {
                    _serialPort.Close();
                }
                _serialPort.PortName = portName;
                _serialPort.BaudRate = baudRate;
                _serialPort.DataBits = dataBits;
                _serialPort.Handshake = Handshake.None;
                _serialPort.Parity = parity;
                
            }
            catch (Exception ex)
            {
                _logger.Log("Error trying to connect to the com port for the FCUI Box: "
                    + ex.Message, Category.Exception, Priority.High);
                throw new ApplicationException("Error trying to connect to the com port for the FCUI Box", ex);
            }
        }

        public SerialPort SerialPort
        {
            get { return _serialPort; }
        }

        /// <summary>
        /// Returns false instead of throwing when the port state cannot be read; the failure is
        /// only logged.
        /// </summary>
        public bool IsOpen()
        {
            bool isOpen = false;
            try
            {
                isOpen = _serialPort.IsOpen;
            }
            catch (Exception ex)
            {
                string msg = string.Format("Cannot test the FCUI port: {0} to see if it is open: " + ex.Message, _comPort);
                _logger.Log(msg, Category.Exception, Priority.High);
            }
            return isOpen;
        }

        /// <summary>
        /// Unlike ClosePort, a failure here is logged and then rethrown as an ApplicationException
        /// carrying the port name and the cause.
        /// </summary>
        public void OpenPort()
        {
            try
            {
                _serialPort.Open();
            }
            catch (Exception safex)
            {
                string msg = string.Format("Cannot open FCUI port {0} {1}", _comPort, safex.Message);
                _logger.Log(msg, Category.Exception, Priority.High);
                throw new ApplicationException(msg, safex);
            }
        }

        public void ClosePort()
        {
            try
            {
                _serialPort.Close();
            }
            catch (Exception ex)
            {
                string msg = "Cannot close the FCUI port: " + _comPort + " : " + ex.Message;
                _logger.Log(msg, Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// Runs on the SerialPort's event thread whenever data arrives, and looks at each character
        /// on its own. Digits 1 to 9 publish that button number, "#" publishes 99 and "&amp;"
        /// publishes 9. Everything else, including "0", publishes nothing. For example "3#x"
        /// publishes 3 and then 99.
        /// </summary>
        void _serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string newData = _serialPort.ReadExisting();
            _logger.Log("Data received from the FCUI Box " + newData, Category.Debug, Priority.None);

            for (int i = 0; i < newData.Length; i++)
            {
                int button;
                // The TryParse result is not checked: a failed parse leaves button at 0, which the
                // test below treats as no digit.
                int.TryParse(newData.Substring(i, 1), out button);
                if (button > 0) _eventAggregator.GetEvent<FCUIButtonPressed>().Publish(button);
                else
                {
                    if (newData.Substring(i, 1) == "#") _eventAggregator.GetEvent<FCUIButtonPressed>().Publish(99);
                    if (newData.Substring(i, 1) == "&") _eventAggregator.GetEvent<FCUIButtonPressed>().Publish(9); 
                }
            }
            // Echoes the raw text to the console with carriage returns turned into line feeds.
            Console.Write(newData.Replace("\r", "\n"));
        }

        public int Baud{
            get
            {
                return _baud;
            }
            set
            {
                _baud = value;
                // Closes a live port and leaves it closed; the next SendData or SendPing reopens
                // it at the new rate.
                if (_serialPort.IsOpen) { _serialPort.Close(); }
                _serialPort.BaudRate = _baud;
            }
        }

        public string ComPort 
        {
            get
            {
                return _comPort;
            }
            set
            {
                _comPort = value;
                // SerialPort rejects a port name change while the port is open, so it is closed
                // first; the new name takes effect on the next open.
                if (_serialPort.IsOpen) { _serialPort.Close(); }
                _serialPort.PortName = _comPort;
            }
        }

        /// <summary>
        /// Opens the port on demand, so callers need not call OpenPort first; any failure while
        /// opening or writing is logged and rethrown wrapped in ApplicationException.
        /// </summary>
        public void SendData(string data)
        {
            try
            {
                if (!_serialPort.IsOpen)
                {
                    _serialPort.Open();
                }
                _serialPort.Write(data);
            }
            catch (Exception ex)
            {
                _logger.Log("Unable to send data to the FCUI Box: " + ex.Message,
                    Category.Exception, Priority.High);
                throw new ApplicationException("Unable to send data to the FCUI Box", ex);
            }   
        }

        /// <summary>
        /// Same open-on-demand and error handling as the string overload, but writes the whole
        /// array as raw bytes.
        /// </summary>
        public void SendData(byte[] data)
        {
            try
            {
                if (!_serialPort.IsOpen)
                {
                    _serialPort.Open();
                }
                _serialPort.Write(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                _logger.Log("Unable to send data to the FCUI Box: " + ex.Message,
                    Category.Exception, Priority.High);
                throw new ApplicationException("Unable to send data to the FCUI Box", ex);
            }
        }

        /// <summary>
        /// Frames text for one LCD as "*" + number + text + "*", so LCD 2 with "GO" gives "*2GO*".
        /// Empty text is sent as a single space, giving "*2 *".
        /// </summary>
        public void SendLCDData(int lcdNumber, string dataToSend)
        {
            string dataString = "*" + lcdNumber.ToString();
            if (dataToSend.Length == 0)
            {
                dataString += " *";
            }
            else
            {
                dataString += dataToSend + "*";
            }

            _logger.Log("Data sent to LCD:" + dataString, Category.Debug, Priority.None);

            SendData(dataString);
        }

        /// <summary>
        /// Frame example: button 4 On gives "$42". Any other state value sends digit 0. Sent through
        /// SendData, which opens the port when needed.
        /// </summary>
        public void SendButtonData(int button, ButtonState buttonState)
        {
            //string result, first character is $, next is button, next char is digit
            //1 is off, 2 is on, 3 is blink

            int state = 0;           
            switch (buttonState)
            {
                case ButtonState.Blink:
                    state = 3;
                    break;
                case ButtonState.On:
                    state = 2;
                    break;
                case ButtonState.Off:
                    state = 1;
                    break;
            }
            // There is no separator between the button and the state digit, so button 12 On
            // becomes "$122".
            SendData("$" + button.ToString() + state.ToString());
        }

        /// <summary>
        /// Sends a single "&amp;" frame, opening the port if needed. Unlike SendData, errors here
        /// are only logged and never reach the caller.
        /// </summary>
        public void SendPing()
        {
            try
            {
                if (!_serialPort.IsOpen)
                {
                    _serialPort.Open();
                }
                _serialPort.Write("&");
            }
            catch (Exception ex)
            {
                _logger.Log("Error trying to ping the FCUI Box: " + ex.Message,
                    Category.Exception, Priority.High);
            }
        }

        private char Chr(int i)
        {
            return Convert.ToChar(i);
        }

        #endregion

        /// <summary>
        /// Closes the port if it is open and logs any failure instead of throwing; the finally
        /// block drops the port reference whatever happens.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_serialPort != null && _serialPort.IsOpen)
                {
                    _serialPort.Close();
                }
            }
            catch (ApplicationException aex)
            {
                string msg = "Error shutting down the FCUI service: ";
                _logger.Log(msg + aex.Message, Category.Exception, Priority.High);
            }
            catch (Exception ex)
            {
                string msg = "Error shutting down the FCUI service: ";
                _logger.Log(msg + ex.Message, Category.Exception, Priority.High);
            }
            finally
            {
                _serialPort = null;
            }
        }
    }
}
