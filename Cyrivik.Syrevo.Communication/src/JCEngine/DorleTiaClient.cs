/*
 * Gives COM and .NET callers a request and reply API over a DorleTia connection. Each request is
 * stamped with its command type and sent, and the calling thread then waits on an AutoResetEvent
 * keyed by the returned sequence number until OnTelegramReceived stores the reply whose
 * ReplySequenceNumber matches and sets the event. Incoming telegrams whose exact type has a
 * registered handler are treated as events instead: the handler runs and an EventResponse is sent
 * back. The four manager objects are created with this instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Cyrivik.Syrevo.Communication.Telegrams;
using Cyrivik.Syrevo.Communication.Utilities;
using System.Net;
using System.Runtime.InteropServices;

namespace Cyrivik.Syrevo.Communication.JCEngine
{
    /// <summary>
    /// ClassInterfaceType.None exposes only IDorleTiaClient to COM callers. Synchronous calls are
    /// paired with replies by sequence number.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("6CBB8EEC-EDA4-4f63-8B3A-AE7BF9CCF026")]
    public sealed class DorleTiaClient : IDisposable, IDorleTiaClient
    {
        private readonly DorleTia m_DorleTia;
        private bool m_Disposed;

        private readonly IAccessManagerInternal m_AccessManager;
        private readonly ICalibratorManagerInternal m_CalibratorManager;
        private readonly ISensorManagerInternal m_SensorManager;
        private readonly ICalibrationTestInternal m_CalibrationTest;

        /// <summary>
        /// Reply wait in milliseconds for synchronous requests, 15000 by default.
        /// </summary>
        public int SendTimeOut { get; set; }

        /// <summary>
        /// Both maps are keyed by sequence number and guarded by locking m_EventList; a reply is
        /// stored in m_TelegramList before its event is set.
        /// </summary>
        private readonly Dictionary<int, AutoResetEvent> m_EventList = new Dictionary<int, AutoResetEvent>();
        private readonly Dictionary<int, Telegram> m_TelegramList = new Dictionary<int, Telegram>();

        internal delegate void TelegramEventHandler(Telegram telegram);
        /// <summary>
        /// Holds one handler per telegram type.
        /// </summary>
        private readonly IDictionary<Type, TelegramEventHandler> m_EventHandlers = new Dictionary<Type, TelegramEventHandler>();
        private readonly TextWriterTraceListener m_ErrorLog = new TextWriterTraceListener("DorleTiaClientError.log");

        public DorleTiaClient()
        {
            // Debug output goes to DorleTiaClientError.log in the working directory until Dispose;
            // AutoFlush writes each trace line at once.
            Debug.Listeners.Add( m_ErrorLog );
            Trace.AutoFlush = true;

            m_DorleTia = new DorleTia();
            SendTimeOut = 15000;

            m_AccessManager = new ClientAccessManager(this);
            m_CalibratorManager = new ClientCalibratorManager(this);
            m_SensorManager = new ClientSensorManager(this);
            m_CalibrationTest = new ClientCalibrationTest(this);
            m_DorleTia.OnTelegramReceived += OnTelegramReceived;
        }

        [ComVisible(true)]
        public bool OpenTCPIPConnection(byte[] ip)  // IP address is an array of bytes in network order
        {
            if (m_DorleTia != null)
            {
                try
                {
                    // Convert the byte array to an IP address.
                    IPAddress address = new IPAddress(ip);

                    var settings = new DorleTiamunicationSettings()
                    {
                        TransportType = DorleTiamunicationSettings.TransportLayerType.TCPIP,
                        IPSettings = new TCPIPSettingsType()
                        {
                            IP = address.ToString(),
                            Port = DorleTiamunicationSettings.DefaultPort,
                            TCPIPType = TCPIPSettingsType.TCPIPEndType.Client
                        }
                    };
                    // Replaces the transport settings, then opens; Open returns false if the loops
                    // are already running.
                    m_DorleTia.SetupTransportLayer(settings);
                    return m_DorleTia.Open();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex);
                }
            }
            return false;
        }

        /// <summary>
        /// comPort 3 becomes the port name "COM3" at the default baud rate. Exceptions are not
        /// caught here.
        /// </summary>
        [ComVisible(true)]
        public bool OpenCOMConnection(int comPort)
        {
            if (m_DorleTia != null)
            {                
                var settings = new DorleTiamunicationSettings()
                {
                    TransportType = DorleTiamunicationSettings.TransportLayerType.COM,
                    COMSettings = new COMSettingsType()
                    {
                        BaudSetting = DorleTiamunicationSettings.DefaultBaudRate,
                        PortNameSetting = string.Format( "COM{0}",comPort)
                    }
                };
                m_DorleTia.SetupTransportLayer(settings);
                return m_DorleTia.Open();
            }

            return false;
        }

        /// <summary>
        /// Reopens with the settings already set up, either from the settings file or an earlier
        /// Open…Connection call; without valid settings nothing is tried.
        /// </summary>
        [ComVisible(true)]
        public bool Open()
        {
            if (m_DorleTia != null)
            {
                 return ( m_DorleTia.TransportLayerValid ) ? m_DorleTia.Open() : false;
            }
            Trace.WriteLine("Failed to connect to instrument");
            return false;
        }

        /// <summary>
        /// Expects the reply to be a TelegramValue&lt;T&gt; and returns its Value. A server error
        /// throws from HandleError, and on a send failure the error reply's Value is returned
        /// without its Error.
        /// </summary>
        internal T SubmitCallRequestTelegram<T>(Telegram telegram)
        {
            telegram.TelegramType = TelegramCommandType.CallRequest;
            TelegramValue<T> reply = SubmitTelegram<TelegramValue<T>>(telegram);
            return reply.Value;
        }

        internal Telegram SubmitCallRequestTelegram(Telegram telegram)
        {
            telegram.TelegramType = TelegramCommandType.CallRequest;
            return SubmitTelegram<Telegram>(telegram);
        }

        internal Telegram SubmitSetRequestTelegram(Telegram telegram)
        {
            telegram.TelegramType = TelegramCommandType.SetRequest;
            return SubmitTelegram<Telegram>(telegram);
        }

        /// <summary>
        /// Builds an empty T of the requested type, so a get request needs no arguments.
        /// </summary>
        internal T SubmitGetRequestTelegram<T>()
            where T : Telegram, new()
        {
            T telegram = new T();
            telegram.TelegramType = TelegramCommandType.GetRequest;
            return SubmitTelegram<T>(telegram);
        }

        /// <summary>
        /// Acknowledges an event without awaiting a reply; false when the telegram could not be
        /// queued.
        /// </summary>
        private bool SubmitEventResponseTelegram(Telegram telegram)
        {
            telegram.TelegramType = TelegramCommandType.EventResponse;
            if( m_DorleTia.SendTelegram(telegram)== -1)
                return false;

            return true;
        }

        /// <summary>
        /// Sends without waiting and only reports whether the telegram was queued.
        /// </summary>
        internal bool SubmitCallRequestNoReply(Telegram telegram)
        {
            telegram.TelegramType = TelegramCommandType.CallRequest;
            if( m_DorleTia.SendTelegram(telegram) == -1)
                return false;
            
            return true;
        }

        /// <summary>
        /// Only SendFailedException becomes an error reply; SubmitTimeoutException and
        /// DorleTiaServerException reach the caller.
        /// </summary>
        private T SubmitTelegram<T>(Telegram telegram)
            where T : Telegram, new()
        {
            T reply;
            try
            {
                // An error reply has the request's type, not T, so it is checked before the cast.
                Telegram received = SendSyncTelegram<Telegram>(telegram, SendTimeOut);
                HandleError(received);
                reply = received as T;
            }
            catch (SendFailedException e)
            {
                // The error reply keeps the request's TelegramType and wraps the message and stack
                // trace, so the caller gets a failed reply instead of an exception.
                T errorReply = new T();
                CalibratorErrorInfo error = new CalibratorErrorInfo
                {
                    CaughtException = new CalibratorException
                    {
                        ExceptionType = typeof(SendFailedException).Name,
                        Message = e.Message,
                        StackTrace = e.StackTrace
                    }
                };
                errorReply.Error = error;
                errorReply.TelegramType = telegram.TelegramType;
                reply = errorReply;
            }

            return reply;
        }

        private T SendSyncTelegram<T>(Telegram telegram, int timeOut)
            where T : Telegram
        {
            int seq;
            AutoResetEvent waitEvent;
            // Sending inside the lock registers the wait event before OnTelegramReceived, which
            // takes the same lock, can look for it; a reply arriving in between would otherwise
            // find no entry and be dropped.
            lock (m_EventList)
            {
                seq = m_DorleTia.SendTelegram(telegram);
                if (seq == -1)
                {
                    throw new SendFailedException("Send failed in client");
                }
                m_EventList[seq] = waitEvent = new AutoResetEvent(false);
            }

            // On timeout the entry is removed so a late reply is ignored, and the whole connection
            // is closed; the caller must Open again before sending.
            if (waitEvent.WaitOne(timeOut, false) == false)
            {
                lock (m_EventList)
                {
                    m_EventList.Remove(seq);
                }
                waitEvent.Close();
                m_DorleTia.Close();
                throw new SubmitTimeoutException("Server didn't respond within the time limit");
            }

            Telegram val;
            lock (m_EventList)
            {
                m_EventList.Remove(seq);
                // The reply is present because OnTelegramReceived stores it before setting the
                // event.
                val = m_TelegramList[seq];
                m_TelegramList.Remove(seq);
            }
            waitEvent.Close();
            // Returns null when the reply is not a T.
            return val as T;
        }

        private void HandleError(Telegram telegram)
        {
            // An Error without a CaughtException is not treated as a failure.
            if (telegram.Error != null && telegram.Error.CaughtException != null)
            {
                DorleTiaServerException e = new DorleTiaServerException { ServerExceptionThrown = telegram.Error.CaughtException };
                throw e;
            }
        }

        internal void RegisterEventHandler(Type type, TelegramEventHandler eh)
        {
            // A second registration for the same type replaces the first.
            lock (m_EventHandlers)
                m_EventHandlers[type] = eh;
        }

        internal void UnregisterEventHandler(Type type, TelegramEventHandler eh)
        {
            // Removes whatever handler the type has, whichever eh is passed.
            lock (m_EventHandlers)
                m_EventHandlers.Remove(type);
        }

        private bool HandleEvent(Telegram telegram)
        {
            // Only the exact runtime type is matched; handlers registered for base types are not
            // found.
            Type type = telegram.GetType();
            TelegramEventHandler eh;
            lock (m_EventHandlers)
                if (m_EventHandlers.TryGetValue(type, out eh) == false)
                    return false;

            // The handler runs outside the lock, so other threads can register or look up handlers
            // while it works.
            eh(telegram);

            // The same telegram object goes back as the EventResponse after the handler has run; a
            // send failure is ignored.
            SubmitEventResponseTelegram(telegram);
            return true;
        }

        /// <summary>
        /// Called on a pool thread. A telegram that is neither an event nor an awaited reply, for
        /// example one arriving after its timeout, is dropped.
        /// </summary>
        private void OnTelegramReceived(object sender, TelegramEventArg e)
        {
            var telegram = e.Data;
            if (HandleEvent(telegram) == false)
            {
                lock (m_EventList)
                {
                    AutoResetEvent waitEvent;
                    if (m_EventList.TryGetValue(e.Data.ReplySequenceNumber, out waitEvent))
                    {
                        m_TelegramList[e.Data.ReplySequenceNumber] = e.Data;
                        waitEvent.Set();
                    }
                }
            }
        }

        #region Implementation of IDorleTiaClient

        public IAccessManagerInternal AccessManager
        {
            get { return m_AccessManager; }
        }

        public ICalibratorManagerInternal CalibratorManager
        {
            get { return m_CalibratorManager; }
        }

        public ISensorManagerInternal SensorManager
        {
            get { return m_SensorManager; }
        }

        public ICalibrationTestInternal CalibrationTest
        {
            get { return m_CalibrationTest; }
        }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            if (m_Disposed == false)
            {
                // Closes the connection and stops its loops before the log listener is detached.
                if (m_DorleTia != null)
                    m_DorleTia.Dispose();
                Debug.Listeners.Remove(m_ErrorLog);
                m_ErrorLog.Close();

                GC.SuppressFinalize(this);
                m_Disposed = true;
            }
        }

        #endregion
    }
}
