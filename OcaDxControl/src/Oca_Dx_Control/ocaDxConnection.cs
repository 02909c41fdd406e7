/*
 * Owns one TCP connection to a device and links it to an Ocp1Manager; initialize creates both and
 * routes the manager's outgoing bytes through sendMsg. IpAddress and Port must be set and
 * initialize called before TcpConnect, sendMsg or KeepAlive, since those use the objects it
 * creates. After a successful connect, a receive loop passes incoming bytes to the manager, and
 * socket state changes are reported through OnConnect as 1 or 0. KeepAlive runs a timer that sends
 * keep-alives and drops the link when the manager returns -1.
 */
using Crestron.SimplSharp;                          			    
using Crestron.SimplSharp.CrestronSockets;                          
using OcaLib;

using System.Threading;

namespace Oca_Dx_Control
{
    public class ocaDxConnection
    {
        /// <summary>
        /// Buffer size passed to the TCPClient when it is created.
        /// </summary>
        protected const int BUFFER_SIZE = 5000;
        /// <summary>
        /// Keep-alive period in milliseconds, used both to start the CTimer and to re-arm it.
        /// </summary>
        private const int KEEPALIVETIMER = 5000;
        protected TCPClient m_client;
        private CTimer m_timer;
        /// <summary>
        /// Created by initialize; it receives the parsed incoming data and holds the keep-alive
        /// settings and counters.
        /// </summary>
        public Ocp1Manager m_ocpManager;
        protected string m_ipAddress = string.Empty;
        protected int m_port = 30013;

        //events
        public delegate void signature_OnConnect(ushort Dx_Val);
        public delegate void signatur_OnKeepAllive(ushort val);

        /// <summary>
        /// Both values are read only by initialize, so setting IpAddress or Port afterwards does
        /// not change a client that already exists.
        /// </summary>
        public string IpAddress { set { m_ipAddress = value; } }
        public int Port { set { m_port = value; } }

		public signature_OnConnect OnConnect { get; set; }
        public signatur_OnKeepAllive OnKeepAllive { get; set; }
      
        /// <summary>
        /// This lock belongs to the instance, so other connections' keep-alive cycles don't make
        /// this one skip a tick.
        /// </summary>
        private object m_lock = new object();

        public ocaDxConnection()
        {
        }

        /// <summary>
        /// Each call builds a new client and manager and subscribes the status handler to the new
        /// client; this method does not disconnect the previous client.
        /// </summary>
        public void initialize()
        {
            m_client = new TCPClient(m_ipAddress, m_port, BUFFER_SIZE);
            m_client.SocketStatusChange += new TCPClientSocketStatusChangeEventHandler(tcpStatusChangedCallback);
         
            m_ocpManager = new Ocp1Manager();

            //events
            m_ocpManager.SendCallback = new SendOcpMsgCallback(sendMsg);
        }

        public void LoggerEnable()
        {
            OcaLogger.Logger.SetLogger(new CrestronLogger());
        }

        /// <summary>
        /// Accepts only 1 to 4 and casts the value straight to the logger's level enum; any other
        /// value is ignored and the level stays as it was.
        /// </summary>
        public void LoggerSetLogLevel(ushort val)
        {
            if (val >= 1 && val <= 4)
            {
                OcaLogger.Logger.setLogLevel((OcaLogger.LogLevel)val);
            }
        }

        /// <summary>
        /// A value of 1 starts an asynchronous connect whose result arrives in tcpConnectCallback;
        /// any other value disconnects.
        /// </summary>
        public void TcpConnect(ushort val)
        {
            OcaLogger.Logger.Log(OcaLogger.LogLevel.Debug, "TcpConnect(ushort val)" + m_ipAddress + m_port.ToString());
            if (val == 1)
            {
                m_client.ConnectToServerAsync(tcpConnectCallback);
            }
            else
            {
                m_client.DisconnectFromServer();
            }
        }

        
        /// <summary>
        /// This is the manager's send path. It returns 1 when SendData reports SOCKET_OK, and 0
        /// when the client is not connected or the send fails.
        /// </summary>
        public int sendMsg(byte[] bytes)
        {
            if (m_client.ClientStatus == SocketStatus.SOCKET_STATUS_CONNECTED)
            {
                SocketErrorCodes error;

                error = m_client.SendData(bytes, bytes.Length);
                if ((error != SocketErrorCodes.SOCKET_OK))
                {
                    OcaLogger.Logger.Log(OcaLogger.LogLevel.Debug, "Error sendMsg()" + error.ToString());
                    return 0;
                }

                OcaLogger.Logger.Log(OcaLogger.LogLevel.Debug, "sendMsg()" + bytes.ToString());
                return 1;
            }
            OcaLogger.Logger.Log(OcaLogger.LogLevel.Debug, "sendMsg() Not connected");
            return 0;
        }

        /// <summary>
        /// A connected status reports OnConnect(1); the three lost or failed statuses report
        /// OnConnect(0); any other status is only logged.
        /// </summary>
        public void tcpStatusChangedCallback(TCPClient tcpClient, SocketStatus status)
        {
            switch (status)
            {
                case SocketStatus.SOCKET_STATUS_CONNECTED:
                    OcaLogger.Logger.Log(OcaLogger.LogLevel.Debug, "tcpStatusChangedCallback() connected");
                    if (OnConnect != null)
                    {
                        OnConnect(1);
                    }   
                    break;
                case SocketStatus.SOCKET_STATUS_BROKEN_REMOTELY:
                case SocketStatus.SOCKET_STATUS_LINK_LOST:
                case SocketStatus.SOCKET_STATUS_NO_CONNECT:
                    OcaLogger.Logger.Log(OcaLogger.LogLevel.Debug, "tcpStatusChangedCallback() not connected");
                    if (OnConnect != null)
                    {
                        OnConnect(0);
                    }   
                    break;
                default:
                    OcaLogger.Logger.Log(OcaLogger.LogLevel.Debug, "tcpStatusChangedCallback()" + status.ToString());
                    break;
            }
        }

        /// <summary>
        /// Hands each received chunk to the manager and then requests the next one. A size of 0 or
        /// less ends the loop, and only a later successful connect starts it again.
        /// </summary>
        private void tcpReceiveCallback(TCPClient tcpClient, int rxSize)
        {
            if (rxSize > 0)
            {
                OcaLogger.Logger.Log(OcaLogger.LogLevel.Debug, "tcpReceiveCallback()  " + rxSize.ToString());
                m_ocpManager.OcaUnmarshalMessage(tcpClient.IncomingDataBuffer, rxSize);
                m_client.ReceiveDataAsync(tcpReceiveCallback);
            }
        }

        /// <summary>
        /// On failure it calls TcpConnect(0) to disconnect before reporting OnConnect(0).
        /// </summary>
        private void tcpConnectCallback(TCPClient tcpClient)
        {
            if (tcpClient.ClientStatus == SocketStatus.SOCKET_STATUS_CONNECTED)
            {
                OcaLogger.Logger.Log(OcaLogger.LogLevel.Debug, "tcpConnectCallback()");
                m_client.ReceiveDataAsync(tcpReceiveCallback);
            } else
            {
                TcpConnect(0);
                if (OnConnect != null)
                {
                    OnConnect(0);
                }
            }
        }

        /// <summary>
        /// A value of 1 sets HeardbeatTimeSec to 5 and KeepAliveTimeoutCounter to 4 on the manager,
        /// resets its counter, and arms the timer for one period, reusing an existing timer. Any
        /// other value stops the timer if one exists.
        /// </summary>
        public void KeepAlive(ushort startStop)
        {
            if (startStop == 1)
            {
                m_ocpManager.HeardbeatTimeSec = 5;
                m_ocpManager.KeepAliveTimeoutCounter = 4;
                m_ocpManager.ResetKeepAliveCounter();
                OcaLogger.Logger.Log(OcaLogger.LogLevel.Debug, "KeepAlive() - start ");
                if (m_timer != null)
                {
                    m_timer.Reset(KEEPALIVETIMER);
                }
                else
                {
                    m_timer = new CTimer(keepAliveCycle, KEEPALIVETIMER);
                }
            }
            else
            {
                if (m_timer != null)
                {
                    OcaLogger.Logger.Log(OcaLogger.LogLevel.Debug, "KeepAlive()- Stop ");
                    m_timer.Stop();
                }
            }
        }

        private void keepAliveCycle(object o)
        {
            OcaLogger.Logger.Log(OcaLogger.LogLevel.Debug, "keepAliveCycle()");

            // TryEnter does not wait: if an earlier tick still holds the lock, this tick returns
            // without sending.
            if (Monitor.TryEnter(m_lock))
            {
                try
                {
                    if (m_client != null)
                    {
                        // The CTimer is one-shot here, so it is re-armed before each send to keep
                        // the cycle running; a send that drops the link stops it again.
                        m_timer.Reset(KEEPALIVETIMER);
                        SendKeepAlive();
                    }
                }
                finally
                {
                    Monitor.Exit(m_lock);
                }
            } else
            {
                return;
            }
            
        }


        /// <summary>
        /// OnKeepAllive(1) fires on every attempt, whatever the result. A return of -1 from the
        /// manager stops the timer and disconnects the client.
        /// </summary>
        private void SendKeepAlive()
        {
            int ret = m_ocpManager.SendKeepAlive();

            if(OnKeepAllive != null)
            {
                OnKeepAllive(1);
            }
            
            if (ret == -1)
            {
                OcaLogger.Logger.Log(OcaLogger.LogLevel.Debug, "SendKeepAlive missed to many keepAlives");
                m_timer.Stop();
                TcpConnect(0);
            }
        }
    }
}
