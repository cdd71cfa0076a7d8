// Stand-in for the calibrator device: its engine, holding the four managers that DorleTiaServer
// dispatches telegrams to.
using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Cyrivik.Syrevo.App.Engine.Managers;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.JCEngine;
using Cyrivik.Syrevo.Communication.Utilities;

namespace CalibratorStandIn
{
    public class CalibratorEngine : IZalmerioEngine
    {
        private DorleTiaServer m_Server;

        public CalibratorEngine()
        {
            Config = new CalibratorConfigData();
            Access = new AccessManager();
            Calibrator = new CalibratorManager(this);
            Sensors = new SensorManager(this);
            Test = new CalibrationTest(this);
        }

        /// <summary>
        /// The user settings the managers share; SaveSettings and LoadSettings copy them whole.
        /// </summary>
        public CalibratorConfigData Config { get; set; }

        public AccessManager Access { get; private set; }
        public SensorManager Sensors { get; private set; }
        public CalibratorManager Calibrator { get; private set; }
        public CalibrationTest Test { get; private set; }

        public IAccessManagerInternal AccessManager { get { return Access; } }
        public ICalibratorManagerInternal CalibratorManager { get { return Calibrator; } }
        public ISensorManagerInternal SensorManager { get { return Sensors; } }
        public ICalibrationTestInternal CalibrationTest { get { return Test; } }

        /// <summary>
        /// Serves the engine on a TCP port and a COM port, then announces the access mode, which
        /// DorleTiaServer needs before it accepts anything but LogOn.
        /// </summary>
        public IDisposable Serve(int tcpPort, string comPort)
        {
            var tcp = new DorleTiamunicationSettings
            {
                TransportType = DorleTiamunicationSettings.TransportLayerType.TCPIP,
                IPSettings = new TCPIPSettingsType { IP = "LocalHost", Port = tcpPort, TCPIPType = TCPIPSettingsType.TCPIPEndType.Server }
            };
            var com = comPort == null ? null : new DorleTiamunicationSettings
            {
                TransportType = DorleTiamunicationSettings.TransportLayerType.COM,
                COMSettings = new COMSettingsType { PortNameSetting = comPort, BaudSetting = DorleTiamunicationSettings.DefaultBaudRate }
            };
            m_Server = new DorleTiaServer(this, tcp, com);
            SetMode(Access.Mode);
            return m_Server;
        }

        /// <summary>
        /// Sets the access mode from the device side and waits until DorleTiaServer has taken it.
        /// </summary>
        public void SetMode(RemoteModeType mode)
        {
            Access.Mode = mode;
            for (int i = 0; i < 100 && m_Server.RemoteConnected != (mode == RemoteModeType.Remote); i++)
                Thread.Sleep(50);
        }

        /// <summary>
        /// Raises an event on a thread of its own, as the device does: DorleTiaServer holds the
        /// raising thread until the client acknowledges the event.
        /// </summary>
        internal static void Raise(MethodInvoker handler)
        {
            if (handler != null)
                new Thread(() => handler()) { IsBackground = true }.Start();
        }

        internal static T Copy<T>(T value)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, value);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }
    }
}
