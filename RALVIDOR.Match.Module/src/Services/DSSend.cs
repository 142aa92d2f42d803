/*
 * Sends control packets to one driver station over UDP and can append one line per packet to a
 * per-station log file. The client connects to the stored address on the first send, and each
 * packet is built by the request itself and sent asynchronously. The request's packet index is
 * then advanced. Socket errors and other errors are logged instead of thrown.
 */
using System;
using System.Net.Sockets;
using Microsoft.Practices.Composite.Logging;
using RALVIDOR.Infrastructure.Extensions;
using System.Timers;
using System.IO;
using RALVIDOR.Contract;


namespace RALVIDOR.Match.Module.Services
{
    public class DSSend : IDisposable
    {
        public delegate void DataArrivalHandler(object sender, DSStatusResponse response);

        private const int PACKET_SIZE = 74;
        private byte[] buff = new byte[PACKET_SIZE];
        private string _ip;
        private int _sendPort;

        private UdpClient _client = new UdpClient();
        private ILoggerFacade _logger = null;

        public DSSend(ILoggerFacade logger, string ip, int sendPort)
        {
            _logger = logger;
            _ip = ip;
            _sendPort = sendPort;
        }

        public bool Close()
        {
            if (_client != null) _client.Close();

            return true;
        }

        /// <summary>
        /// Changing the address or port after the first send does not affect the connected client,
        /// since SendData connects only while the socket reports not connected.
        /// </summary>
        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        public int Port
        {
            get { return _sendPort; }
            set { _sendPort = value; }
        }

        public void SendData(DSControlRequest request)
        {
            try
            {
                if (!_client.Client.Connected)
                    _client.Connect(_ip, _sendPort);

                byte[] packet = request.Packet();            

                // The file name joins the alliance and station numbers, and offset 2 of the packet
                // is the control byte, logged in hex. A failure here, such as a missing directory,
                // is logged and does not stop the send.
                if (Settings.Default.LogRALVIDORToDSControlValues)
                {
                    try
                    {
                        using (StreamWriter sw = File.AppendText(@".\logs\ralvidor\" + request.AllianceType.ToString() + "_" + request.StationNumber.ToString() + "_log.txt"))
                        {
                            sw.WriteLine(string.Format("{0} {1} Estop {2} ", DateTime.Now, packet[2].ToString("X"), request.DSControl.EStopPressed));
                            sw.Flush();
                            sw.Close();
                        }
                    }
                    catch (Exception logExp)
                    {
                        _logger.Log(string.Format("Error writing the DS control log: {0}", logExp.GetInnerMessages()), Category.Exception, Priority.High);
                    }
                }

                _client.BeginSend(packet, packet.Length, new AsyncCallback(SendCallback), _client);

                // The index advances as soon as BeginSend returns, before the send completes; an
                // index of exactly 0 is replaced with 1.
                request.PacketIndex++;

                if (request.PacketIndex == 0)
                    request.PacketIndex = 1;
            }
            catch (System.Net.Sockets.SocketException exp)
            {
                _logger.Log(string.Format("Socket Error sending data to the DS: {0}", exp.GetInnerMessages()), Category.Exception, Priority.High);
            }
            catch (Exception exp)
            {
                _logger.Log(string.Format("Unknown Error sending data to the DS: {0}", exp.GetInnerMessages()), Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// Recovers the client that was passed as state to BeginSend.
        /// </summary>
        public void SendCallback(IAsyncResult ar)
        {
            UdpClient u = (UdpClient)ar.AsyncState;
        }

        #region IDisposable Members

        public void Dispose()
        {
            
        }

        #endregion
    }
}
