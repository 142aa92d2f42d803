/*
 * Listens for score controller messages on a UDP port. Open binds a datagram socket to every local
 * address on the given port and starts an asynchronous receive into a 50-byte buffer. OnReceive
 * decodes each datagram, classifies it with ValidateMessage, raises OnScoreControllerDataReceived
 * and then re-arms the receive. Close clears the listening flag and closes the socket, which ends
 * the loop. All of these share the socket, the buffer and that flag.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using Microsoft.Practices.Composite.Logging;
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Services
{
    public class ScoreControllerReceive : IDisposable
    {
        #region Constants
        /// <summary>
        /// Each receive reads into a buffer of this size and the whole buffer is decoded, so a
        /// short message arrives padded with NUL characters up to 50.
        /// </summary>
        private const int PACKET_SIZE = 50;
        #endregion

        #region Event Related Declarations
        public delegate void DataArrivalHandler(object sender, ScoreControllerMessageType messageType, string data);
		public event DataArrivalHandler OnScoreControllerDataReceived;

        #endregion

        #region PrivateVariables

		int _receivePort;
		long _invalidPacketCount;
		byte[] buff = new byte[PACKET_SIZE];
		Socket _socket;
		ILoggerFacade _logger;
		bool _listening;

        #endregion

        #region Constructor

        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="receivePort">Port to Receive On</param>
        public ScoreControllerReceive(ILoggerFacade logger, int receivePort)
		{
			_logger = logger;
            _receivePort = receivePort;
			_socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
		}
        #endregion

        #region Properties
        /// <summary>
		/// Indicates if we are Listening (TRUE = Listening, FALSE = Not Listening)
		/// </summary>
        public bool Listening
		{
			get { return _listening; }
		}

        public long InvalidPacketCount
        {
            get { return _invalidPacketCount; }
            set { _invalidPacketCount = value; }
        }
        #endregion

        #region PublicMethods
        /// <summary>
        /// Opens the Socket for Listening
        /// </summary>
        /// <returns>True if Successful otherwise an Exception is Thrown</returns>
        public bool Open()
        {
            _invalidPacketCount = 0;
            // A socket that is already listening is closed and replaced, because a closed socket
            // cannot be bound again; a socket that is not listening is bound as it is.
            if (Listening)
            {
                Close();
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            }

            IPEndPoint ipEndPoint = new IPEndPoint(IPAddress.Any, _receivePort);
            _socket.Bind(ipEndPoint);
            // The socket is passed as the async state, so OnReceive can tell callbacks for the
            // current socket from callbacks left over from a replaced one.
            _socket.BeginReceive(buff, 0, PACKET_SIZE, SocketFlags.None, new AsyncCallback(OnReceive), _socket);
            _listening = true;

            return true;
        }

        /// <summary>
        /// Closes the socket
        /// </summary>
        /// <returns>True if Successful otherwise an Exception is Thrown</returns>
        public bool Close()
        {
            // The flag is cleared before the socket closes, so a pending OnReceive skips its work
            // instead of re-arming on the closed socket.
            _listening = false;
            if (_socket != null)
            {
                _socket.Close();
            }

            return true;
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// When a Packet is Received it is forwarded here
        /// </summary>
        /// <param name="ar">Asynchronous Result</param>
		private void OnReceive(IAsyncResult ar)
		{
            // A callback is ignored once listening has stopped, or when it belongs to a socket
            // other than the current one.
            if (Listening && ar.AsyncState == _socket)
            {
                Socket socket = (Socket)ar.AsyncState;
                socket.EndReceive(ar);

                if (OnScoreControllerDataReceived != null)
                {
                    Encoding encoder = Encoding.ASCII;
                    // Decodes all 50 bytes, not only the count that EndReceive read; because the
                    // buffer is replaced with a zeroed one each time, the tail is NUL characters.
                    string data = encoder.GetString(buff);
                    // A result of 0, for data that is not a recognised message, raises no event.
                    switch (ValidateMessage(data))
                    {
                        case 1:
                            OnScoreControllerDataReceived(this, ScoreControllerMessageType.RALVIDORNewTeam, data);
                            break;
                        case 2:
                            OnScoreControllerDataReceived(this, ScoreControllerMessageType.ControllerNewTeamResponse, data);
                            break;
                        case 3:
                            OnScoreControllerDataReceived(this, ScoreControllerMessageType.ControllerScore, data);
                            break;
                    }

                }

                // Clear the Buffer
                buff = new byte[PACKET_SIZE];
                // Reopen a listener for Data
                socket.BeginReceive(buff, 0, PACKET_SIZE, SocketFlags.None, new AsyncCallback(OnReceive), socket);
            }
		}

        /// <summary>
        /// Validates that the data is a valid score controller message
        /// </summary>
        /// <param name="data">Message to validate</param>
        public int ValidateMessage(string data)
        {
            int retVal = 0;
            // A message needs a leading "*", a second "*" after it and a type letter in position
            // 1. "*T...*" gives 1, "*R...*" gives 2 and "*S12*" gives 3. "S12", or "*S12" with no
            // closing star, gives 0.
            if (data.Length > 2 && data.StartsWith("*") && data.IndexOf("*", 1) > 0)
            {
                string messageType = data.Substring(1, 1);
                if (messageType == "T")
                {
                    retVal = 1;
                }
                if (messageType == "R")
                {
                    retVal = 2;
                }
                if (messageType == "S")
                {
                    retVal = 3;
                }
            }
            return retVal;
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Closes only while listening, so disposing an unopened or already closed receiver
            // does not touch the socket.
            if (Listening)
            {
                Close();
            }
        }

        #endregion
    }
}
