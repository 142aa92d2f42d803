/*
 * Listens on one UDP port on all interfaces for driver station status packets. Each packet is
 * parsed into a new DSStatusResponse, and OnDSStatus is raised with the team number derived from
 * the sender's IP. Open starts the first asynchronous receive, and each completed receive starts
 * the next. OnReceive and Dispose lock the same instance, so closing the socket cannot interleave
 * with parsing; once the client is null, no further receive is started.
 */
using RALVIDOR.Contract;
using Microsoft.Extensions.Logging;
using System;
using System.Net;
using System.Net.Sockets;

namespace RALVIDOR.WindowsServices.Base.DriverStation
{
    public class DSReceive : IDisposable
    {
        public delegate void DataArrivalHandler(object sender, DSStatusResponse response, int teamByIP);
        public event DataArrivalHandler OnDSStatus;

        IPEndPoint endPoint;
        UdpClient client;
        ILogger logger;

        public DSReceive(ILogger loggerParam, int receivePort)
        {
            logger = loggerParam;
            endPoint = new IPEndPoint(IPAddress.Any, receivePort);
            client = new UdpClient(endPoint);
        }

        public void Open()
        {
            // Only the first receive starts here; OnReceive starts every later one.
            client.BeginReceive(OnReceive, this);
        }

        private static void OnReceive(IAsyncResult ar)
        {
            DSReceive receiver = (DSReceive)ar.AsyncState;
            lock (receiver)
            {
                if (receiver.client != null)
                {
                    try
                    {
                        // EndReceive overwrites endPoint with the sender's address, and the team
                        // number is derived from that address.
                        byte[] buffer = receiver.client.EndReceive(ar, ref receiver.endPoint);
                        DSStatusResponse receiveData = new DSStatusResponse(receiver.logger);
                        receiveData.ProcessPacket(buffer);

                        // The handler runs on the I/O callback thread while the lock is held, so a
                        // slow handler delays the next receive; a failed parse skips the event.
                        receiver.OnDSStatus?.Invoke(receiver, receiveData, IPHelper.TeamNumberFromIP(receiver.endPoint.Address));
                    }
					catch (Exception ex)
					{
                        receiver.logger.LogError("Error processing driver station response", ex);
					}
					finally
                    {
                        // Re-arming in finally keeps listening after a failed receive, a
                        // malformed packet or a handler exception.
                        receiver.client.BeginReceive(OnReceive, receiver);
                    }
                }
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
        ~DSReceive()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (this)
                {
                    if (client != null)
                    {
                        client.Close();
                        client = null;
                    }
                }
            }
        }

        #endregion
    }
}
