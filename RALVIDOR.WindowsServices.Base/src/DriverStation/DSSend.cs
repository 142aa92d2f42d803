/*
 * Sends control packets to a driver station through an unbound UDP client, using a fixed port set
 * at construction and an address passed on each call. SendData serializes a DSControlRequest and
 * advances that request's PacketIndex only after a successful send. Socket errors and other errors
 * are logged, not thrown.
 */
using RALVIDOR.Contract;
using Microsoft.Extensions.Logging;
using System;
using System.Net;
using System.Net.Sockets;

namespace RALVIDOR.WindowsServices.Base.DriverStation
{
    public class DSSend : IDisposable
    {
        private UdpClient client = new UdpClient();
        private int sendPort;
        ILogger logger;

        public DSSend(ILogger loggerParam, int sendPortParam)
        {
            logger = loggerParam;
            sendPort = sendPortParam;
        }

        public void SendData(IPAddress ipAddressParam, DSControlRequest request)
        {
            try
            {
                var data = request.Packet();
                client.Send(data, data.Length, new IPEndPoint(ipAddressParam, sendPort));
                // This step is skipped when Packet or Send throws, so a failed send reuses the
                // same index. After 65535 the ushort wraps to 0, which is replaced by 1, so 0 only
                // goes out before the first increment.
                request.PacketIndex++;
                if(request.PacketIndex == 0)
				{
                    request.PacketIndex = 1;
				}
            }
            catch (SocketException ex)
            {
                logger.LogError("Socket Error sending data to the DS", ex);
            }
            catch (Exception ex)
            {
                logger.LogError("Unknown Error sending data to the DS", ex);
            }
        }
        #region IDisposable Support
        /// <summary>
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor for this object.
        /// </summary>
        ~DSSend()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (client != null)
                {
                    client.Close();
                    client = null;
                }
            }
        }

        #endregion
    }
}
