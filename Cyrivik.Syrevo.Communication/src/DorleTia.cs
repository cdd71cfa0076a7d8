/*
 * Moves telegrams between the application and a TCP or serial transport chosen from settings,
 * either passed in or read from TransportSetting.xml beside the assembly. Outgoing telegrams are
 * serialised, given a header carrying length, version, type name and sequence number, and put on
 * m_OutQueue. A thread-pool sender loop drains the queue and writes each package to the transport
 * stream. A receiver loop parses headers, reads the body, deserialises it and raises
 * OnTelegramReceived on another pool thread. Plain text command lines can switch the receiver into
 * an ASCII command mode, in which replies are text lines without headers. Open starts both loops
 * and Close clears their run flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using Cyrivik.Syrevo.Communication.Telegrams;
using Cyrivik.Syrevo.Communication.Transport;
using Cyrivik.Syrevo.Communication.Utilities;
using System.Diagnostics;
using System.Net.Sockets;

namespace Cyrivik.Syrevo.Communication
{
    public sealed class DorleTia : ICommunication, IDisposable 
    {
        public delegate void TelegramReceivedHandler(object sender, TelegramEventArg e);
        public event TelegramReceivedHandler OnTelegramReceived;

        private const string m_SettingsFileName = "TransportSetting.xml";
        /// <summary>
        /// Serial opens get this many extra attempts after the first, so up to six tries in all,
        /// while TCP/IP gets a single try.
        /// </summary>
        private const int COMOpenRetryAttempts = 5;

        private ITransport m_Transport;
        private readonly ISerializer m_Serializer;
        private readonly Version m_Version;
        /// <summary>
        /// Both run flags are read by the pool loops on each pass and cleared by Close to stop
        /// them.
        /// </summary>
        private bool m_RunSender;
        private bool m_RunReceiver;
        private readonly object m_SequenceNumberSync = new object();
        /// <summary>
        /// Last sequence number handed out, guarded by m_SequenceNumberSync because several threads
        /// may send at once.
        /// </summary>
        private int m_SequenceNumber;

        /// <summary>
        /// Each Enqueue is paired with one Signal inside the same lock, so each package the sender
        /// is granted by the semaphore has a matching entry in the queue.
        /// </summary>
        private readonly Queue<Package> m_OutQueue = new Queue<Package>();
        private CESemaphore m_OutQueueCESemaphore = new CESemaphore();

        private DorleTiamunicationSettings m_TransportSettings;

        private AsciiCom m_asciiCom;

        private bool m_TransportLayerValid;
        /// <summary>
        /// Counts Flush attempts since the last reconnect; after three the receiver reconnects
        /// instead.
        /// </summary>
        private int m_FlushCounter;

        public DorleTia()
        {
            // Assembly version, sent in every XML telegram header.
            m_Version = Assembly.GetExecutingAssembly().GetName().Version;
            m_Serializer = new XMLManager();
            // Loads settings from the file; if it yields none, m_Transport stays null and Open
            // returns false until SetupTransportLayer is called with settings.
            SetupTransportLayer(null);
        }

        public bool TransportLayerValid
        {
            get { return m_TransportLayerValid; }
        }

        public bool Open()
        {
            // Without settings there is no transport to open.
            if (m_Transport == null)
                return false;
            if (m_RunSender == false && m_RunReceiver == false)
            {
                // A closed semaphore stays closed, so each start gets a new one; packages left unsent
                // by an earlier connection are dropped.
                lock (m_OutQueue)
                {
                    m_OutQueue.Clear();
                    m_OutQueueCESemaphore.Dispose();
                    m_OutQueueCESemaphore = new CESemaphore();
                }
                // With COM, retries starts at 5 and reaches -1 only after six failures; the loop
                // exits on success with retries still 0 or more, which the check below relies on.
                int retries = (m_TransportSettings.TransportType == DorleTiamunicationSettings.TransportLayerType.COM) ? COMOpenRetryAttempts :0;
                while (retries >= 0)
                {
                    // The flags are set before each attempt; if every attempt fails, Close below
                    // clears them again.
                    m_RunReceiver = true;
                    m_RunSender = true;

                    if (m_Transport.Open())
                    {
                        Trace.WriteLine("Open succeeded.");
                        break;
                    }

                    Trace.WriteLine("Open failed - calling close." + m_Transport);
                    if (m_Transport != null)
                    {
                        m_Transport.Close();
                    }
                    Thread.Sleep(200);
                    retries--;
                    Trace.WriteLine("Open failed. Retrying " + retries);
                }

                // The loops are started only after a successful open; if queuing either one fails,
                // Close clears the flags so any loop that did start ends.
                if (retries>=0 && ThreadPool.QueueUserWorkItem(PackageReceiver) && ThreadPool.QueueUserWorkItem(PackageSender))
                {
                    // Ugly workaround to get rid of a strange bug, for some reason the ReceiveTelegram thread
                    // doesn't trigger the first time after Open has been called. So this to make sure that it is the
                    // first thing that happens. In reality it does nothing as long as the queue is empty when the PackageSender 
                    // thread starts up.
                    Send(new byte[] { }, new TelegramHeader());
                    return true;
                }

                Close();
            }
            // Reached when the loops were already running or after a failed start; either way the
            // result is false, and the empty package is only queued if the transport reports open.
            Send(new byte[] { }, new TelegramHeader());
            return false;
        }

        /// <summary>
        /// Returns the header sequence number in XML mode, 1 in ASCII mode, or -1 when the telegram
        /// is null or the transport is not open.
        /// </summary>
        public int SendTelegram(Telegram telegram)
        {
            if (telegram == null)
                return -1;
            telegram.ProtocolVersion = Telegram.CURRENT_PROTOCOL_VERSION;

            // In ASCII mode an Event is not sent: it becomes an EventResponse and is fed back to
            // local subscribers with sequence 0, while other telegrams go out as a text line built
            // by AsciiCom with no header.
            if (m_asciiCom != null)
            {
                if (telegram.TelegramType == TelegramCommandType.Event)
                {
                    telegram.TelegramType = TelegramCommandType.EventResponse;
                    ThreadPool.QueueUserWorkItem(FireOnTelegramReceived, new TelegramEventArg(telegram, 0, m_TransportSettings.TransportType));
                    return 1;
                }
                else if ( Send(Encoding.ASCII.GetBytes(m_asciiCom.CreateResponse(telegram)), null))
                    return 1;
            }
            else
            {
                // The header length is the serialised byte count, so the receiver knows how many
                // body bytes follow the header.
                var telegramBytes = m_Serializer.GetBytes(telegram, telegram.GetType());
                TelegramHeader header = CreateTelegramHeader(telegramBytes.Length, telegram.GetType().FullName);
                if (Send(telegramBytes, header))
                    return int.Parse(header.Seq);
            }
            return -1;
        }

        /// <summary>
        /// Sends already serialised XML under a caller-given type name. The length counts UTF-8
        /// bytes, not characters: "é" is one character but two bytes.
        /// </summary>
        public int SendTelegram(string xml, string typeName)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            var telegramBytes = encoding.GetBytes(xml);
            TelegramHeader header = CreateTelegramHeader(telegramBytes.Length, typeName);
            if (Send(telegramBytes, header))
                return int.Parse(header.Seq);

            return -1;
        }

        public Type DetermineTelegramType(string xml)
        {
            return m_Serializer.DetermineType(xml);
        }

        public string GetConnectionString()
        {
            return m_Transport.ToString();
        }

        public int GetQueueSize()
        {
            return m_OutQueue.Count;
        }

        /// <summary>
        /// Writes default settings to TransportSetting.xml beside the assembly, where
        /// SetupTransportLayer looks when given null.
        /// </summary>
        public void CreateDefaultConnectionSettings()
        {
            var path = GetAssemblyPath();
            SettingsSerializer.SerializeSettings(Path.Combine(path, m_SettingsFileName),
                                                      DorleTiamunicationSettings.DefaultSettings());
        }

        /// <summary>
        /// A null argument reads settings from that file; if the file yields no settings, the
        /// current transport and validity flag are left unchanged.
        /// </summary>
        public void SetupTransportLayer(DorleTiamunicationSettings dorleTiamunicationSettings)
        {
            var settings = dorleTiamunicationSettings;
            if (settings == null)
            {
                var path = GetAssemblyPath();
                settings = SettingsSerializer.DeserializeSettings( Path.Combine( path, m_SettingsFileName ) );
                if (settings == null)
                    return;
            }

            switch(settings.TransportType)
            {
                case DorleTiamunicationSettings.TransportLayerType.TCPIP:
                    TCPTransport.ConnectionType type = (settings.IPSettings.TCPIPType == TCPIPSettingsType.TCPIPEndType.Client) ? TCPTransport.ConnectionType.Client : TCPTransport.ConnectionType.Server;
                    m_Transport = new TCPTransport(type, settings.IPSettings.IP, settings.IPSettings.Port);
                    break;
                case DorleTiamunicationSettings.TransportLayerType.COM:
                    // WinCE gets SerialTransport and every other platform SerialNativeTransport,
                    // both with the same port name and baud rate.
                    m_Transport = (Environment.OSVersion.Platform != PlatformID.WinCE) ?
                        new SerialNativeTransport(settings.COMSettings.PortNameSetting, settings.COMSettings.BaudSetting) :
                        (ITransport)new SerialTransport(settings.COMSettings.PortNameSetting, settings.COMSettings.BaudSetting);
                    break;
            }
            // Settings are kept because Open and the received-telegram events read TransportType
            // from them.
            m_TransportSettings = settings;
            m_TransportLayerValid = true;
        }

        private string GetAssemblyPath()
        {
            // CodeBase is a URI, so the directory comes back as "file:\C:\..." on the desktop and
            // as "file:/dir" under Mono, and the prefix is stripped; on WinCE the path is used as is.
            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform != PlatformID.WinCE)
                path = path.Replace("file:\\", "").Replace("file:", "");
            return path;
        }

        /// <summary>
        /// Only queues the package for the sender loop, and returns false without queuing when the
        /// transport is not open. A null header makes the sender write the data raw, as ASCII
        /// replies are.
        /// </summary>
        private bool Send(byte[] data, TelegramHeader header)
        {
            if (m_Transport.IsOpen())
            {
                Package package = new Package(header, data);
                lock (m_OutQueue)
                {
                    m_OutQueue.Enqueue(package);
                    m_OutQueueCESemaphore.Signal();
                }
                return true;
            }
            return false;
        }

        private TelegramHeader CreateTelegramHeader(int length, string typeName)
        {
            // Every header takes a fresh sequence number; the version is the assembly version read
            // in the constructor.
            return new TelegramHeader() { Length = length.ToString(), Version = m_Version.ToString(), Type = typeName, Seq = GetSequenceNumber() };
        }

        private string GetSequenceNumber()
        {
            lock (m_SequenceNumberSync)
            {
                // Values run 1, 2, … up to int.MaxValue - 1, then wrap to 0 and start again;
                // adding one to int.MaxValue - 1 cannot overflow, and -1 never occurs, so callers
                // use -1 as the failure result.
                m_SequenceNumber = (m_SequenceNumber + 1) % int.MaxValue;
                return m_SequenceNumber.ToString();
            }
        }

        /// <summary>
        /// ParseHeader is called again as long as it returns true, each call filling more of the
        /// same header; when it returns false, the header counts as complete only if it has data.
        /// line holds the last raw line read, which the receiver treats as a text command when no
        /// header was found.
        /// </summary>
        private bool ParseTelegramHeaders(TelegramHeader header, ref string line)
        {
            if (TelegramParser.ParseHeader(m_Transport.TransportStream, header, ref line) == false)
                return header.HasData;

            return ParseTelegramHeaders(header, ref line);
        }

        private void PackageSender(object state)
        {
            while (m_RunSender)
            {
                try
                {
                    // The lock is held only for the Dequeue, not during the write, so callers can
                    // keep queuing while a package is sent.
                    if (m_OutQueueCESemaphore.Wait(0))
                    {
                        Package package;
                        lock (m_OutQueue)
                        {
                            package = m_OutQueue.Dequeue();
                        }

                        // A missing stream ends this sender loop, and the package just taken is
                        // not written.
                        if (m_Transport.TransportStream == null)
                        {
                            Trace.WriteLine("Sender : Transport layer transport stream was null. Exiting...  ");
                            break;
                        }

                        byte[] sendBuffer;
                        // Header and body are copied into one buffer so each package goes out in a
                        // single Write.
                        if (package.Header != null)
                        {
                            var headerBytes = package.Header.GetBytes();
                            sendBuffer = new byte[headerBytes.Length + package.Data.Length];
                            Array.Copy(headerBytes, sendBuffer, headerBytes.Length);
                            Array.Copy(package.Data, 0, sendBuffer, headerBytes.Length, package.Data.Length);
                        }
                        else
                        {
                            sendBuffer = new byte[package.Data.Length];
                            Array.Copy(package.Data, 0, sendBuffer, 0, package.Data.Length);
                        }

                        m_Transport.TransportStream.Write(sendBuffer, 0, sendBuffer.Length);

                    }
                }
                catch (SocketException e)
                {
                    // Socket, timeout and I/O failures wait for the connection to return; any
                    // other exception is only traced and the loop goes on with the next package.
                    HandleSenderException(e);
                }
                catch (TimeoutException e)
                {
                    HandleSenderException(e);
                }
                catch (IOException e)
                {
                    HandleSenderException(e);
                }
                catch (Exception e)
                {
                    Trace.WriteLine("PackageSender : Transport layer threw an exception. " + e.Message);
                }
            }
        }

        /// <summary>
        /// Blocks the sender until the transport reports a connection again, unless Close has
        /// already stopped it.
        /// </summary>
        private void HandleSenderException(Exception e)
        {
            Trace.WriteLine("Sender : Transport layer threw an exception. " + e.Message);
            if (m_RunSender)
                m_Transport.WaitForConnection();
        }

        private void PackageReceiver(object state)
        {
            // The receiver waits for the peer first; if that fails, the loop is never entered.
            if( m_Transport.WaitForConnection() == false)
                return;

            while (m_RunReceiver)
            {
                try
                {
                    TelegramHeader header = new TelegramHeader();
                    var line = string.Empty;

                    // A complete header means an XML telegram follows; otherwise line is handled
                    // as a text command.
                    if (ParseTelegramHeaders(header, ref line))
                    {
                        // A malformed length makes int.Parse throw and a negative one throws
                        // InvalidDataException; both land in the general catch below, which
                        // flushes the input.
                        int length = int.Parse(header.Length);
                        if (length < 0)
                            throw new InvalidDataException("Invalid telegram length " + header.Length);
                        byte[] buffer = ReadTelegramData(length);
                        // The header's type name selects the type to deserialise; a null result is
                        // dropped without a reply.
                        var telegram = m_Serializer.GetTelegram(buffer, header.Type);
                        if (telegram != null)
                        {
                            // Subscribers run on a pool thread so a slow handler does not hold up
                            // reading the next telegram.
                            ThreadPool.QueueUserWorkItem(FireOnTelegramReceived, new TelegramEventArg(telegram, int.Parse(header.Seq), m_TransportSettings.TransportType));
                        }
                    }
                    else
                    {
                        if (line != null)
                        {
                            // Activation only happens while ASCII mode is off; a repeated
                            // activation line falls through and is parsed as a command.
                            if (AsciiCom.AsciiComActivate.Equals(line) && m_asciiCom == null)
                            {
                                m_asciiCom = new AsciiCom();
                                Send(Encoding.ASCII.GetBytes("<ASCII protocol activated>" + Environment.NewLine), null);
                                continue;
                            }
                            // Leaves ASCII mode with no reply; later text lines are ignored until
                            // it is activated again.
                            if (AsciiCom.AsciiComDeactivate.Equals(line))
                            {
                                m_asciiCom = null;
                                continue;
                            }
                            // Turns on ASCII mode if needed and rewrites the line to an
                            // identification query, which is then parsed like any command.
                            if (AsciiCom.AsciiComActivateAndReturnId.Equals(line))
                            {
                                if (m_asciiCom == null)
                                {
                                    m_asciiCom = new AsciiCom();
                                }
                                line = "CalibratorDevice?";
                            }
                        }
                        // Text lines seen while ASCII mode is off are dropped.
                        if (m_asciiCom != null)
                        {
                            try
                            {
                                var telegram = m_asciiCom.GetTelegramFromCmdLine(line);
                                if (telegram != null)
                                    ThreadPool.QueueUserWorkItem(FireOnTelegramReceived, new TelegramEventArg(telegram, telegram.ReplySequenceNumber, m_TransportSettings.TransportType));
                            }
                            catch (Exception)
                            {
                                // A parse failure answers with an error line instead of ending the
                                // loop.
                                Send(Encoding.ASCII.GetBytes("<Error Invalid command or argument(s)>" + Environment.NewLine), null);
                            }                            
                        }
                    }
                }
                catch (SocketException e)
                {
                    HandleReceiverException(e);
                }
                catch (TimeoutException )
                {
                    // A read timeout only pauses 250 ms and retries without reconnecting.
                    Thread.Sleep(250);
                }
                catch (IOException e)
                {
                    // EndOfStreamException from ReadTelegramData is an IOException, so a peer that
                    // stops mid-body leads to a reconnect here.
                    HandleReceiverException(e);
                }
                catch (ObjectDisposedException e)
                {
                    HandleReceiverException(e);
                }
                catch (InvalidOperationException e)
                {
                    HandleReceiverException(e);
                }
                catch (Exception e)
                {
                    // Other failures first discard pending input up to three times; the fourth in
                    // a row reconnects, which resets the count.
                    if (m_FlushCounter<3)
                    {
                        Flush();
                        Thread.Sleep(100);
                    }
                    else
                    {
                    HandleReceiverException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Reads exactly length bytes in pieces of at most 8192. For 20000 bytes the reads ask for
        /// 8192, 8192 and 3616; a length of 0 returns an empty array without reading.
        /// </summary>
        private byte[] ReadTelegramData(int length)
        {
            const int chunkSize = 8192;
            byte[] chunk = new byte[Math.Min(length, chunkSize)];
            using (var received = new MemoryStream(chunk.Length))
            {
                while (received.Length < length)
                {
                    int count = m_Transport.TransportStream.Read(chunk, 0, (int)Math.Min(chunk.Length, length - received.Length));
                    // A read of zero bytes means the stream ended before the body was complete.
                    if (count <= 0)
                        throw new EndOfStreamException();
                    received.Write(chunk, 0, count);
                }
                return received.ToArray();
            }
        }

        /// <summary>
        /// Discards as many bytes as the transport's Length reports, dropping input that could not
        /// be parsed. Errors are swallowed, but the attempt still counts toward the limit of three.
        /// </summary>
        private void Flush()
        {
            try
            {
                m_FlushCounter++;
                long length = m_Transport.Length;
                byte[] data = new byte[length];
                m_Transport.TransportStream.Read(data, 0, (int)length);
            }
            catch
            {
            }
        }

        private void HandleReceiverException(Exception e)
        {
            // Closes and reopens the same transport and blocks until connected again; the new
            // connection starts in XML mode.
            if (m_RunReceiver && m_Transport !=null)
            {
                m_asciiCom = null;
                m_Transport.Close();
                m_Transport.Open();
                m_Transport.WaitForConnection();
                // Resetting the counter allows three new flush attempts on the new connection.
                m_FlushCounter = 0;
            }
        }

        /// <summary>
        /// Runs on a pool thread; with no subscribers the telegram is dropped.
        /// </summary>
        private void FireOnTelegramReceived(object state)
        {
            if (OnTelegramReceived != null)
                OnTelegramReceived(this, (TelegramEventArg)state);
        }

        /// <summary>
        /// Closes the transport if Dispose was never called.
        /// </summary>
        ~DorleTia()
        {
            Dispose();
        }

        #region Implementation of IDisposable

        private bool m_Disposed;

        public void Dispose()
        {
            // Repeat calls do nothing.
            if (m_Disposed == false)
            {
                Close();
                GC.SuppressFinalize(this);
                m_Disposed = true;
            }
        }

        /// <summary>
        /// Clearing the flags lets both loops exit after their current pass. Also called from the
        /// client when a reply times out; a later Open starts the loops again.
        /// </summary>
        public void Close()
        {
            m_RunReceiver = false;
            m_RunSender = false;
            // Packages still queued are not written; the next Open discards them.
            m_OutQueueCESemaphore.Dispose();
            if (m_Transport != null)
                m_Transport.Close();
        }

        #endregion
    }
}
