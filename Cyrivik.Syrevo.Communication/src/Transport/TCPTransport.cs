using System;
using System.Net.Sockets;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace Cyrivik.Syrevo.Communication.Transport
{
    /// <summary>
    /// Implementation of the TCP transport layer.
    /// </summary>
    internal class TCPTransport : ITransport
    {
        #region Private members
        /// <summary>
        /// Network stream that is used to send / receive data.
        /// </summary>
        private NetworkStream       m_NetworkStream;
        /// <summary>
        /// TCP client object that is used in client mode.
        /// </summary>
        private TcpClient           m_TcpClient;
        /// <summary>
        /// Tcp listener that is used to accept connections in server mode.
        /// </summary>
        private TcpListener         m_Listener;
        /// <summary>
        /// The current TCP/IP socket that is open.
        /// </summary>
        private Socket              m_Socket;
        /// <summary>
        /// The port for all transport operations.
        /// </summary>
        private int                 m_Port;
        /// <summary>
        /// The IP of the target system in hostname or address notation.
        /// </summary>
        private string              m_Ip;
        /// <summary>
        /// Selects if the system works as client or server.
        /// </summary>
        private ConnectionType      m_Connection;
        /// <summary>
        /// Indicates of the communication link is active.
        /// </summary>
        private bool                m_Connected;
        /// <summary>
        /// Lock element to serialize access.
        /// </summary>
        private object              m_Lock = new object();
        /// <summary>
        /// Event that indicated when the connection has been established.
        /// </summary>
        private AutoResetEvent      m_ConnectionEstablished = new AutoResetEvent(false);

        #endregion
        #region Constructor
        /// <summary>
        /// Constructor of the TCPIP transport layer.
        /// </summary>
        /// <param name="connection">Selects the transport mode of the system.</param>
        /// <param name="ip">IP of the target system when running in client mode.</param>
        /// <param name="port">The address of the system.</param>
        public TCPTransport(ConnectionType connection, string ip, int port)
        {
            m_Connection = connection;
            m_Ip = ip;
            m_Port = port;
        }
        #endregion
        #region Public properties
        public ConnectionType Connection
        {
            get { return m_Connection; }
            set { m_Connection = value; }
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Opens a connection based on the initialization done in the constructor.
        /// </summary>
        /// <returns>True is successful. In server mode, True indicated that the 
        /// server could be started, since the open is an asynchronous operation.</returns>
        public bool Open()
        {
            bool bResult = false;
            // Resetting first drops a signal left over from an earlier Open or Close, so
            // WaitForConnection blocks until this attempt connects.
            m_ConnectionEstablished.Reset();
            // Any other ConnectionType value falls through and Open returns false without touching
            // the socket.
            switch (m_Connection)
            {
                case ConnectionType.Client:
                    bResult = ClientConnect();
                    break;
                case ConnectionType.Server:
                    // In server mode true only means the listener work item was queued; the
                    // connection arrives later on a pool thread.
                    bResult = StartServer();
                    break;
            }
            return bResult;
        }

        /// <summary>
        /// Indicates if a TCP/IP connection has been established.
        /// </summary>
        /// <returns>True for a valid connection.</returns>
        public bool IsOpen()
        {
            return m_Connected;
        }

        /// <summary>
        /// Provides the number of valid bytes on the transport layer.
        /// Only valid for close connections.
        /// </summary>
        public long Length
        {
            get
            {
                // NetworkStream does not support seeking, so reading Length throws
                // NotSupportedException; it also throws NullReferenceException before any
                // connection.
                return m_NetworkStream.Length;
            }
        }

        /// <summary>
        /// Overrides the default ToString method with the settings information.
        /// </summary>
        /// <returns>A string with settings information.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("TCPIP ");
            switch (m_Connection)
            {
                case ConnectionType.Client:
                    sb.Append("client ");
                    break;
                case ConnectionType.Server:
                    sb.Append("server ");
                    break;
            }
            sb.Append("connection. ");
            sb.Append("\r\n");
            sb.Append("Ip: ");
            sb.Append(m_Ip);
            sb.Append("\r\n");
            sb.Append("Port: ");
            sb.Append(m_Port.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Starts a ThreadPool thread to use for the async socket server
        /// </summary>
        /// <returns>Returns true if the listener was setup properly false if otherwise</returns>
        private bool StartServer()
        {
            // QueueUserWorkItem returns at once, so Open never blocks in server mode; Listen then
            // waits on a pool thread.
            return ThreadPool.QueueUserWorkItem(new WaitCallback(Listen));
        }

        /// <summary>
        /// Private helper method to create or open a thread and listen for connections.
        /// This is used when setup as server to listen for connections asynchronously.
        /// </summary>
        /// <param name="state">A null object (needed to match the WaitCallback delegate)</param>
        public void Listen(object state)
        {
            // IPAddress.Any binds every local interface, so m_Ip plays no part in server mode.
            IPAddress ipAddress = IPAddress.Any;
            IPEndPoint ep = new IPEndPoint(ipAddress, m_Port);
            try
            {
                m_Listener = new TcpListener(ep);
                m_Listener.Start();
                // AcceptSocket blocks the pool thread until one client connects; only that one
                // connection is accepted, and the listener is not stopped here.
                Socket s = m_Listener.AcceptSocket();
                // The socket, stream and flag are published under the same lock Close takes, so
                // Close sees either all of them or none.
                lock (m_Lock)
                {
                    m_Socket = s;
                    m_NetworkStream = new NetworkStream(m_Socket);
                    m_Connected = true;
                    m_ConnectionEstablished.Set();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("TCPTransport : Server socket listener exited with exception : " + e.Message);
            }
        }

        /// <summary>
        /// Handles the client mode of the transport layer. Will create a TCP client object and will connect to a listening
        /// TCP/IP server.
        /// </summary>
        /// <returns>True for a successful connection.</returns>
        private bool ClientConnect()
        {
            try
            {
                // This constructor resolves the host and connects synchronously, so the call
                // blocks until it connects or fails.
                m_TcpClient = new TcpClient(m_Ip, m_Port);
                // The stream wraps the client's socket; Close disposes it separately from the
                // TcpClient.
                m_NetworkStream = new NetworkStream(m_TcpClient.Client);
                m_Connected = true;
                // Set is skipped when the connect fails, so a failed client Open leaves waiters
                // blocked until Close.
                m_ConnectionEstablished.Set();
            }
            catch (Exception e)
            {
                Trace.WriteLine("TCPTransport : ClientConnect threw an exception : " + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Allows the client to wait for the connection to occur
        /// </summary>
        /// <returns>Blocks</returns>
        public bool WaitForConnection()
        {
            try
            {
                // WaitOne with no timeout can block forever; Close sets the event to release any
                // waiter, so a true result does not prove the link is up.
                return m_ConnectionEstablished.WaitOne();
            }
            catch
            {
                // A disposed or abandoned wait handle makes WaitOne throw; that is reported as
                // false instead.
                return false;
            }
        }

        /// <summary>
        /// Closes the connection / stream.
        /// </summary>
        public void Close()
        {
            lock (m_Lock)
            {
                try
                {
                    // The flag is cleared and the event is set before teardown, so a thread in
                    // WaitForConnection wakes even if a later step throws.
                    m_Connected = false;
                    m_ConnectionEstablished.Set();
                    try
                    {
                        if (m_Socket != null)
                        {
                            m_Socket.Shutdown(SocketShutdown.Both);
                            m_Socket.Close();
                        }
                    }
                    catch (ObjectDisposedException) { }
                    // A peer that already dropped the connection makes Shutdown throw; the
                    // stream and listener below are closed all the same.
                    catch (SocketException) { }
                    if (m_TcpClient != null)
                    {
                        m_TcpClient.Close();
                        // Only the client is set to null; the stream, socket and listener keep
                        // their references and are closed again on the next Close.
                        m_TcpClient = null;
                    }
                    if (m_NetworkStream != null)
                    {
                        m_NetworkStream.Close();
                    }
                    if (m_Listener != null)
                    {
                        m_Listener.Stop();
                    }
                }
                catch 
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Stream for operations.
        /// </summary>
        public Stream TransportStream
        {
            // Null until a connection has been made, and still set after Close, so callers must
            // check IsOpen first.
            get { return m_NetworkStream; }
        }

        /// <summary>
        /// Selects if the transport works as server or client.
        /// </summary>
        public enum ConnectionType { Server = 0, Client = 1 }
    }
}
