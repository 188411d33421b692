/*
 * Listens on a UDP port for OutGauge datagrams and raises OutGaugeEvent for each one with an
 * accepted length. It uses the same receive loop as InSimReader, where each callback starts the
 * next asynchronous receive. Datagrams of any other size are only written to the trace log. Close
 * clears connected before closing the socket, so the final callback returns without starting
 * another receive.
 */
using System;
using InSim;

namespace OutGauge
{
    public class OutGaugeReader
    {
        #region Events

        public delegate void OutGaugeDelegate(InSim.Structs.OutGaugePack packet);
        public event OutGaugeDelegate OutGaugeEvent;

        #endregion

        #region Private

        /// <summary>
        /// Every receive reuses this buffer; the next one starts only after HandlePacket has
        /// returned.
        /// </summary>
        byte[] data = new byte[512];
        int dataSize;
        System.Net.Sockets.Socket sock;
        int recvPort;
        bool connected = false;

        #endregion

        #region Public

        /// <summary>
        /// If creating or binding the socket throws, the error is only logged and no receive loop
        /// runs.
        /// </summary>
        public OutGaugeReader(int port)
        {
            recvPort = port;

            try
            {
                sock = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp);
                System.Net.IPEndPoint localAddr = new System.Net.IPEndPoint(System.Net.IPAddress.Any, recvPort);
                sock.Bind(localAddr);
                connected = true;
                StartReceive();

                Tools.Log.Trace("OutGaugeReader OK");
            }
            catch (Exception e)
            {
                Tools.Log.Error(e.ToString());
            }
        }

        public void Close()
        {
            try
            {
                connected = false;
                sock.Shutdown(System.Net.Sockets.SocketShutdown.Both);
            }
            catch (Exception e)
            {
                Tools.Log.Error(e.ToString());
            }
            finally
            {
                // Shutdown throws on the unconnected UDP socket; it is closed all the same.
                sock.Close();
            }
        }

        #endregion

        #region Reader

        private void StartReceive()
        {
            try
            {
                sock.BeginReceive(data, 0, data.Length, System.Net.Sockets.SocketFlags.None, new AsyncCallback(ReceiveCallback), data);
            }
            catch (Exception e)
            {
                Tools.Log.Error(e.ToString());
            }
        }

        /// <summary>
        /// A zero-length result ends the loop. Socket and other exceptions, including ones thrown
        /// by a handler, are logged and the next receive is started.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                if (!connected)
                    return;

                dataSize = sock.EndReceive(ar);

                if (dataSize > 0)
                {
                    HandlePacket();
                    StartReceive();
                }
            }
            catch (System.Net.Sockets.SocketException e)
            {
                Tools.Log.Error(e.ToString());
                StartReceive();
            }
            catch (Exception e)
            {
                Tools.Log.Error(e.ToString());
                StartReceive();
            }
        }

        private void HandlePacket()
        {
            // The two accepted lengths are four bytes apart. Unlike InSimReader, the packet is
            // built even when no handler is subscribed.
            if (dataSize == 92 || dataSize == 96)
            {
                InSim.Structs.OutGaugePack gauge = new InSim.Structs.OutGaugePack(data);

                if (OutGaugeEvent != null)
                    OutGaugeEvent(gauge);
            }
            else
            {
                Tools.Log.Trace("unknown packet - {0} bytes", dataSize);
            }
        }

        #endregion
    }
}
