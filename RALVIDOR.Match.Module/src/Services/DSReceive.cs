/*
 * Listens for UDP datagrams on one local port and turns each into a DSStatusResponse that is
 * raised through OnDSStatus. Open binds the socket to any IPv4 address on the port given at
 * construction and posts an asynchronous receive. OnReceive completes that receive, parses the
 * buffer and posts the next one on the same socket, so one receive stays pending while listening.
 * Close clears the listening flag and drops the socket, which stops the receive loop at its next
 * callback. Packets that fail validation are counted instead of raised.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

using Microsoft.Practices.Composite.Logging;
using RALVIDOR.Infrastructure.Extensions;

namespace RALVIDOR.Match.Module.Services
{
    public class DSReceive : IDisposable
    {
        private const int PACKET_SIZE = 50;
        /// <summary>
        /// A fresh array replaces this one after every datagram, so the array given to a
        /// DSStatusResponse is never written by a later receive.
        /// </summary>
        private byte[] buff = new byte[PACKET_SIZE];

        private int _receivePort;
        /// <summary>
        /// Reset to zero by Open; incremented only while an OnDSStatus handler is attached, because
        /// no parsing happens otherwise.
        /// </summary>
        private long _invalidPacketCount;

        private Socket _socket;
        private ILoggerFacade _logger;

        /// <summary>
        /// Set by Open after the first receive is posted and cleared by Close; OnReceive ignores
        /// callbacks once it is false.
        /// </summary>
        private bool _listening;

        public delegate void DataArrivalHandler(object sender, DSStatusResponse response);

        public DSReceive(ILoggerFacade logger, int receivePort)
        {
            _logger = logger;
            _receivePort = receivePort;

            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        }

        public bool Listening
        {
            get
            {
                return _listening;
            }
        }

        public long InvalidPacketCount
        {
            get
            {
                return _invalidPacketCount;
            }
            set
            {
                _invalidPacketCount = value;
            }
        }

        public bool Open()
        {
            _invalidPacketCount = 0;

            // Reopening closes the old socket first, which sets _socket to null, so the block
            // below builds a new one before binding.
            if (_listening)
            {
                Close();
            }

            if (_socket == null)
            {
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            }

            IPEndPoint ep = new IPEndPoint(IPAddress.Any, _receivePort);

            // If Bind throws, _listening is left false and no receive is posted.
            _socket.Bind(ep);

            _socket.BeginReceive(buff, 0, PACKET_SIZE, SocketFlags.None, new AsyncCallback(OnReceive), _socket);

            _listening = true;
            return true;
        }

        public bool Close()
        {
            _listening = false;

            if (_socket != null)
            {
                _socket.Close();
                _socket = null;
            }

            return true;
        }

        #region DataArrivalHandler
        public event DSReceive.DataArrivalHandler OnDSStatus;
        #endregion

        private void OnReceive(IAsyncResult ar)
        {
            // A callback is handled only while listening and only for the current socket; a
            // receive from a socket that Close has discarded or replaced ends here without posting
            // another.
            if (_listening && ar.AsyncState == _socket)
            {
                Socket _callBackSocket = (Socket)ar.AsyncState;

                try
                {
                    // The byte count returned here is not used; the whole 50-byte buffer is
                    // parsed, and bytes past a shorter datagram stay zero from the fresh array.
                    _callBackSocket.EndReceive(ar);

                    //Handle a packet of data
                    if (OnDSStatus != null)
                    {
                        // Process the packet
                        DSStatusResponse response = new DSStatusResponse(buff);
                        // A null or invalid response increments _invalidPacketCount and raises
                        // nothing.
                        if (response != null && response.IsValidPacket == true)
                        {
                            // Fire the event
                            OnDSStatus(this, response);
                        }
                        else
                        {
                            // Track the number of invalid packets
                            _invalidPacketCount++;
                        }
                    }
                }
                catch (SocketException exp)
                {
                    // Only socket errors are caught; after logging, the code below still posts the
                    // next receive, so one failed datagram does not end listening.
                    _logger.Log(string.Format("Socket Error receiving data from the DS: {0}", exp.GetInnerMessages()), Category.Exception, Priority.High);
                }

                //Start the receive again
                buff = new byte[PACKET_SIZE];
                _callBackSocket.BeginReceive(buff, 0, PACKET_SIZE, SocketFlags.None, new AsyncCallback(OnReceive), _callBackSocket);
            }
        }

        public void Dispose()
        {
            if (_listening)
            {
                Close();
            }
        }

    }
}
