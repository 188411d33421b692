/*
 * Receives UDP datagrams on a bound port through a chain of asynchronous receives, where each
 * callback starts the next one, and raises a typed event per recognised packet. OutGauge and
 * OutSim datagrams are told apart by length alone; all others are told apart by the type byte. The
 * receive buffer and dataSize are shared fields overwritten by every datagram, so a new receive is
 * started only after HandlePacket returns. Close clears connected before closing the socket, which
 * makes the final callback return without starting another receive. InSimWriter is the sending
 * side: it serialises packets and sends them to one fixed host.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace InSim
{
#pragma warning disable 1591

    public class StateObject
    {
        public const int BufferSize = 32768;
        public Socket workSocket = null;
        public byte[] buffer = new byte[StateObject.BufferSize];
        public StringBuilder sb = new StringBuilder();

        public StateObject() { }
    }

    public class InSimReader
    {
        #region Events
        /// <summary>
        /// Every event below is raised from the socket's callback thread, not the UI thread, and
        /// only for a packet type HandlePacket recognises.
        /// </summary>
        public delegate void ConnJoinDelegate(InSim.Structs.IS_NCN packet);
        public event ConnJoinDelegate ConnJoinEvent;

        public delegate void ConnLeaveDelegate(InSim.Structs.IS_CNL packet);
        public event ConnLeaveDelegate ConnLeaveEvent;

        public delegate void InitialRequestDelegate();
        public event InitialRequestDelegate InitialRequestEvent;

        public delegate void KeepAliveDelegate(InSim.Structs.IS_TINY packet);
        public event KeepAliveDelegate KeepAliveEvent;

        public delegate void MsgOutDelegate(InSim.Structs.IS_MSO packet);
        public event MsgOutDelegate MsgOutEvent;

        public delegate void MultiCarInfoDelegate(InSim.Structs.IS_MCI packet);
        public event MultiCarInfoDelegate MultiCarInfoEvent;

        public delegate void OutGaugeDelegate(InSim.Structs.OutGaugePack packet);
        public event OutGaugeDelegate OutGaugeEvent;

        public delegate void OutSimDelegate(InSim.Structs.OutSimPack packet);
        public event OutSimDelegate OutSimEvent;

        public delegate void PitlaneDelegate(InSim.Structs.IS_PLA packet);
        public event PitlaneDelegate PitlaneEvent;

        public delegate void PlayerFlagsDelegate(InSim.Structs.IS_PFL packet);
        public event PlayerFlagsDelegate PlayerFlagsEvent;

        public delegate void PlayerJoinDelegate(InSim.Structs.IS_NPL packet);
        public event PlayerJoinDelegate PlayerJoinEvent;

        public delegate void PlayerLeaveDelegate(InSim.Structs.IS_PLL packet);
        public event PlayerLeaveDelegate PlayerLeaveEvent;

        public delegate void StateDelegate(InSim.Structs.IS_STA packet);
        public event StateDelegate StateEvent;
        #endregion

        #region Private

        /// <summary>
        /// Shared by every receive; the next datagram overwrites it only after HandlePacket and its
        /// handlers have returned.
        /// </summary>
        byte[] data = new byte[512];
        /// <summary>
        /// Byte count of the latest datagram; HandlePacket uses it to pick the packet kind.
        /// </summary>
        int dataSize;
        Socket sock;
        int recvPort;
        bool connected = false;
        /// <summary>
        /// Set at construction, so LastPacket holds a time before any datagram arrives; it is then
        /// refreshed for every datagram, known or not.
        /// </summary>
        DateTime lastPacket = DateTime.Now;

        #endregion

        #region Public

        public DateTime LastPacket { get { return lastPacket; } }
        public bool Connected { get { return connected; } }

        /// <summary>
        /// Binds to every local IPv4 address on the given port. If creating or binding the socket
        /// throws, the error is only logged and Connected stays false.
        /// </summary>
        public InSimReader(int port)
        {
            recvPort = port;

            try 
            {
                sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                IPEndPoint localAddr = new IPEndPoint(IPAddress.Any, recvPort);
                sock.Bind(localAddr);
                // connected is set before receiving starts, so an early callback does not take
                // itself for one after Close and stop the loop.
                connected = true;
                StartReceive();

                Tools.Log.Trace(string.Format("InsimReader: {0} - OK", recvPort));
            }
            catch (Exception e)
            {
                Tools.Log.Error(e.ToString());
            }
        }

        /// <summary>
        /// Clearing the flag first lets the callback that completes when the socket closes return
        /// at once, before it calls EndReceive on a closed socket.
        /// </summary>
        public void Close()
        {
            try
            {
                connected = false;
                sock.Shutdown(SocketShutdown.Both);
            }
            catch (Exception e)
            {
                Tools.Log.Error(e.ToString());
            }
            finally
            {
                // Shutdown throws on the unconnected UDP socket; it is closed all the same, so
                // its port is freed.
                sock.Close();
            }
        }

        #endregion

        #region Reader

        /// <summary>
        /// Puts one asynchronous receive on the shared buffer, and ReceiveCallback starts the next,
        /// so at most one receive is outstanding. If BeginReceive throws, the error is logged and
        /// no receive remains pending.
        /// </summary>
        private void StartReceive()
        {
            try
            {
                sock.BeginReceive(data, 0, data.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), data);
            }
            catch (Exception e)
            {
                Tools.Log.Error(e.ToString());
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread when a datagram arrives or the socket closes.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                if (!connected)
                    return;

                dataSize = sock.EndReceive(ar);

                // A zero-length result starts no new receive, so the loop stops there.
                if (dataSize > 0)
                {
                    HandlePacket();
                    StartReceive();
                }
            }
            catch (SocketException e)
            {
                // Starting the next receive after a socket error keeps the port listening past one
                // failed datagram.
                Tools.Log.Error(e.ToString());
                StartReceive();
            }
            catch (Exception e)
            {
                // A throwing event handler does not end the loop either.
                Tools.Log.Error(e.ToString());
                StartReceive();
            }
        }

        private void HandlePacket()
        {
            lastPacket = DateTime.Now;

            // These packets are matched by size before any header byte is read. Each kind accepts
            // two lengths four bytes apart, e.g. 92 or 96 for OutGauge.
            if (dataSize == 92 || dataSize == 96)
            {
                if (OutGaugeEvent != null)
                    OutGaugeEvent(new Structs.OutGaugePack(data));

                return;
            }
            else if (dataSize == 64 || dataSize == 68)
            {
                if (OutSimEvent != null)
                    OutSimEvent(new Structs.OutSimPack(data));

                return;
            }

            // For all other datagrams, byte 1 holds the packet type; a type with no case below is
            // ignored.
            Enums.ISP packetId = (Enums.ISP)data[1];

            switch (packetId)
            {
                // The version reply is parsed, but its handlers receive no arguments; the event
                // only signals that the reply arrived.
                case Enums.ISP.ISP_VER:
                    if (InitialRequestEvent != null)
                    {
                        new Structs.IS_VER(data);
                        InitialRequestEvent();
                    }
                    break;

                case Enums.ISP.ISP_TINY:
                    InSim.Structs.IS_TINY isTiny = new InSim.Structs.IS_TINY(data);
                    // Only subtype TINY_NONE raises KeepAliveEvent; every other TINY subtype is
                    // dropped.
                    switch ((Enums.TINY)isTiny.SubT)
                    {
                        case Enums.TINY.TINY_NONE:
                            if (KeepAliveEvent != null)
                                KeepAliveEvent(isTiny);
                            break;

                        default:
                            break;
                    }
                    break;

                case Enums.ISP.ISP_STA:
                    // This case and the ones after it build their struct only when a handler is
                    // subscribed, so a packet type nobody listens to is never parsed.
                    if (StateEvent != null)
                    {
                        InSim.Structs.IS_STA sta = new InSim.Structs.IS_STA(data);
                        StateEvent(sta);
                    }
                    break;

                case Enums.ISP.ISP_NCN:
                    if (ConnJoinEvent != null)
                    {
                        InSim.Structs.IS_NCN ncn = new InSim.Structs.IS_NCN(data);
                        ConnJoinEvent(ncn);
                    }
                    break;

                case Enums.ISP.ISP_CNL:
                    if (ConnLeaveEvent != null)
                    {
                        InSim.Structs.IS_CNL cnl = new InSim.Structs.IS_CNL(data);
                        ConnLeaveEvent(cnl);
                    }
                    break;

                case Enums.ISP.ISP_MSO:
                    if (MsgOutEvent != null)
                    {
                        InSim.Structs.IS_MSO mso = new InSim.Structs.IS_MSO(data);
                        MsgOutEvent(mso);
                    }
                    break;

                case Enums.ISP.ISP_MCI:
                    if (MultiCarInfoEvent != null)
                    {
                        InSim.Structs.IS_MCI mci = new InSim.Structs.IS_MCI(data);
                        MultiCarInfoEvent(mci);
                    }
                    break;

                case Enums.ISP.ISP_NPL:
                    if (PlayerJoinEvent != null)
                    {
                        InSim.Structs.IS_NPL npl = new InSim.Structs.IS_NPL(data);
                        PlayerJoinEvent(npl);
                    }
                    break;

                case Enums.ISP.ISP_PLL:
                    if (PlayerLeaveEvent != null)
                    {
                        InSim.Structs.IS_PLL pll = new InSim.Structs.IS_PLL(data);
                        PlayerLeaveEvent(pll);
                    }
                    break;

                case Enums.ISP.ISP_PLA:
                    if (PitlaneEvent != null)
                    {
                        InSim.Structs.IS_PLA pla = new InSim.Structs.IS_PLA(data);
                        PitlaneEvent(pla);
                    }
                    break;

                case Enums.ISP.ISP_PFL:
                    if (PlayerFlagsEvent != null)
                    {
                        InSim.Structs.IS_PFL pfl = new InSim.Structs.IS_PFL(data);
                        PlayerFlagsEvent(pfl);
                    }
                    break;

                default:
                    break;
            }
        }
        #endregion
    }

    #region InsimWriter

    /// <summary>
    /// UdpClient(host, port) fixes the remote endpoint, so Send needs no address. If resolving or
    /// creating the socket throws a SocketException, it is logged, Connected stays false and Send
    /// does nothing.
    /// </summary>
    public class InSimWriter
    {
        private bool connected = false;
        private System.Net.Sockets.UdpClient client;

        public InSimWriter(string host, int port)
        {
            try
            {
                client = new System.Net.Sockets.UdpClient(host, port);
                connected = true;

                Tools.Log.Trace(string.Format("InsimWriter: {0} - OK", port));
            }
            catch (System.Net.Sockets.SocketException e)
            {
                Tools.Log.Error(e.ToString());
            }
        }

        public void Close()
        {
            try
            {
                connected = false;
                client.Close();
            }
            catch (Exception e)
            {
                Tools.Log.Error(e.ToString());
            }
        }

        public bool Connected { get { return connected; } }

        /// <summary>
        /// Turns the packet into one datagram through DataConverter.PacketToData. Conversion and
        /// send errors are logged, not thrown.
        /// </summary>
        public void Send(object packet)
        {
            try
            {
                if (!connected)
                    return;

                byte[] data = Tools.DataConverter.PacketToData(packet);

                client.Send(data, data.Length);
            }
            catch (Exception e)
            {
                Tools.Log.Error(e.ToString());
            }
        }
    }
    #endregion
#pragma warning restore 1591
}
