// Stand-in for the control processor's TCP client (Crestron.SimplSharp.CrestronSockets) over a
// real .NET socket. The status event and the callbacks come on other threads, in order.
using System;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Crestron.SimplSharp.CrestronSockets
{
    /// <summary>
    /// The library's enum also has DNS lookup states and a locally broken state, which this stub
    /// never reports; SOCKET_STATUS_LINK_LOST is declared but never set here.
    /// </summary>
    public enum SocketStatus
    {
        SOCKET_STATUS_NO_CONNECT,
        SOCKET_STATUS_WAITING,
        SOCKET_STATUS_CONNECTED,
        SOCKET_STATUS_CONNECT_FAILED,
        SOCKET_STATUS_BROKEN_REMOTELY,
        SOCKET_STATUS_LINK_LOST
    }

    /// <summary>
    /// This stub's enum has only these two codes, while the library's SocketErrorCodes has many
    /// more (such as one for a connection already in progress), so every method here answers
    /// SOCKET_OK or SOCKET_NOT_CONNECTED.
    /// </summary>
    public enum SocketErrorCodes
    {
        SOCKET_OK,
        SOCKET_NOT_CONNECTED
    }

    public delegate void TCPClientSocketStatusChangeEventHandler(TCPClient myTCPClient, SocketStatus clientSocketStatus);
    public delegate void TCPClientConnectCallback(TCPClient myTCPClient);
    public delegate void TCPClientReceiveCallback(TCPClient myTCPClient, int numberOfBytesReceived);

    public class TCPClient
    {
        private readonly string m_address;
        private readonly int m_port;
        private readonly object m_lock = new object();
        private Socket m_socket;
        private SocketStatus m_status = SocketStatus.SOCKET_STATUS_NO_CONNECT;
        private Task m_events = Task.CompletedTask;

        public TCPClient(string addressToConnectTo, int portNumber, int bufferSize)
        {
            m_address = addressToConnectTo;
            m_port = portNumber;
            IncomingDataBuffer = new byte[bufferSize];
        }

        public event TCPClientSocketStatusChangeEventHandler SocketStatusChange;

        public byte[] IncomingDataBuffer { get; private set; }

        public SocketStatus ClientStatus
        {
            get { lock (m_lock) { return m_status; } }
        }

        public SocketErrorCodes ConnectToServerAsync(TCPClientConnectCallback callbackFunction)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            lock (m_lock)
            {
                if (m_socket != null) m_socket.Close();
                m_socket = socket;
                SetStatus(socket, SocketStatus.SOCKET_STATUS_WAITING);
            }
            Task.Run(() =>
            {
                try
                {
                    socket.Connect(m_address, m_port);
                    SetStatus(socket, SocketStatus.SOCKET_STATUS_CONNECTED);
                }
                catch (Exception)
                {
                    SetStatus(socket, SocketStatus.SOCKET_STATUS_CONNECT_FAILED);
                }
                callbackFunction(this);
            });
            return SocketErrorCodes.SOCKET_OK;
        }

        public SocketErrorCodes DisconnectFromServer()
        {
            lock (m_lock)
            {
                if (m_socket != null) m_socket.Close();
                m_socket = null;
                SetStatus(null, SocketStatus.SOCKET_STATUS_NO_CONNECT);
            }
            return SocketErrorCodes.SOCKET_OK;
        }

        public SocketErrorCodes SendData(byte[] dataToSend, int lengthToSend)
        {
            lock (m_lock)
            {
                try
                {
                    if (m_status != SocketStatus.SOCKET_STATUS_CONNECTED) return SocketErrorCodes.SOCKET_NOT_CONNECTED;
                    m_socket.Send(dataToSend, lengthToSend, SocketFlags.None);
                    return SocketErrorCodes.SOCKET_OK;
                }
                catch (SocketException)
                {
                    return SocketErrorCodes.SOCKET_NOT_CONNECTED;
                }
            }
        }

        /// <summary>
        /// Reads once into IncomingDataBuffer and calls back with the byte count, 0 when the peer
        /// closed or the link was dropped.
        /// </summary>
        public SocketErrorCodes ReceiveDataAsync(TCPClientReceiveCallback callbackFunction)
        {
            Socket socket;
            lock (m_lock) { socket = m_socket; }
            if (socket == null) return SocketErrorCodes.SOCKET_NOT_CONNECTED;
            Task.Run(() =>
            {
                int count = 0;
                try
                {
                    count = socket.Receive(IncomingDataBuffer);
                }
                catch (Exception)
                {
                }
                if (count == 0) SetStatus(socket, SocketStatus.SOCKET_STATUS_BROKEN_REMOTELY);
                callbackFunction(this, count);
            });
            return SocketErrorCodes.SOCKET_OK;
        }

        /// <summary>
        /// Changes the status when the socket is still the current one (null for a disconnect),
        /// and queues the event after the ones before it.
        /// </summary>
        private void SetStatus(Socket socket, SocketStatus status)
        {
            lock (m_lock)
            {
                if (socket != m_socket || status == m_status) return;
                if (status == SocketStatus.SOCKET_STATUS_BROKEN_REMOTELY && m_status != SocketStatus.SOCKET_STATUS_CONNECTED) return;
                m_status = status;
                m_events = m_events.ContinueWith(t =>
                {
                    TCPClientSocketStatusChangeEventHandler handler = SocketStatusChange;
                    if (handler != null) handler(this, status);
                });
            }
        }
    }
}
