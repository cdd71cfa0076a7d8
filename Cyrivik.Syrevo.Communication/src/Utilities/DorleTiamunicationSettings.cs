using System;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;

namespace Cyrivik.Syrevo.Communication.Utilities
{
    /// <summary>
    /// XmlSerializer ignores this attribute; the XML file is written from the public properties
    /// only.
    /// </summary>
    [Serializable]
    public class DorleTiamunicationSettings
    {
        #region Public constants
        public const int DefaultPort = 17001;
        public const int DefaultBaudRate = 115200;
        #endregion
        #region Public constants
        /// <summary>
        /// Describes the transport types
        /// </summary>
        public enum TransportLayerType { TCPIP = 0, COM = 1 };
        #endregion
        #region Private members
        /// <summary>
        /// The type of transport layer.
        /// </summary>
        TransportLayerType m_TransportType = TransportLayerType.COM;
        #endregion
        #region Public properties
        /// <summary>
        /// The transport type of the target
        /// </summary>
        public TransportLayerType TransportType
        {
            get { return m_TransportType; }
            set { m_TransportType = value; }
        }
        #endregion
        #region Public members
        /// <summary>
        /// Null unless assigned or read from XML; only DefaultSettings fills both groups.
        /// </summary>
        public TCPIPSettingsType IPSettings { get; set; }
        public COMSettingsType COMSettings { get; set; }
        #endregion
        #region Public methods
        /// <summary>
        /// Builds the fallback used when no settings file exists: a TCP client to LocalHost on
        /// DefaultPort, with COM values filled in so switching transport does not meet a null
        /// group.
        /// </summary>
        public static DorleTiamunicationSettings DefaultSettings()
        {
            DorleTiamunicationSettings jcs = new DorleTiamunicationSettings();
            jcs.TransportType = TransportLayerType.TCPIP;
            jcs.IPSettings = new TCPIPSettingsType();
            jcs.IPSettings.IP = "LocalHost";
            jcs.IPSettings.TCPIPType = TCPIPSettingsType.TCPIPEndType.Client;
            jcs.IPSettings.Port = DefaultPort;
            jcs.COMSettings = new COMSettingsType();
            jcs.COMSettings.BaudSetting = DefaultBaudRate;
            jcs.COMSettings.PortNameSetting = "COM9";
            return jcs;
        }
        #endregion
    }
    /// <summary>
    /// Serializable object that describes the settings object.
    /// </summary>
    public class TCPIPSettingsType
    {
        /// <summary>
        /// Undefined is the first member, so a value missing from the XML reads back as Undefined,
        /// not Client.
        /// </summary>
        public enum TCPIPEndType { Undefined, Client, Server };
        #region Public properties
        public TCPIPEndType TCPIPType { get; set; }
        public int Port { get; set; }
        public string IP { get; set; }
        #endregion
    }
    /// <summary>
    /// Serializable object that describes the settings object
    /// </summary>
    public class COMSettingsType
    {
        #region Public properties
        public int BaudSetting { get; set; }
        public string PortNameSetting { get; set; }
        #endregion
    }

    public class SettingsSerializer
    {
        /// <summary>
        /// Serializes settings to fs. A failure is traced and thrown on to the caller.
        /// </summary>
        /// <param name="path">Path to settings file.</param>
        /// <param name="dorleTiamunicationSettings">The object provided describes the settings to be serialized.</param>
        public static void SerializeSettings(string path, DorleTiamunicationSettings dorleTiamunicationSettings)
        {
            try
            {
                // StreamWriter creates or overwrites the file at path.
                using (StreamWriter streamWriter = new StreamWriter(path))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(DorleTiamunicationSettings));
                    serializer.Serialize(streamWriter, dorleTiamunicationSettings);
                }
            }
            catch
            {
                Trace.WriteLine("Error writing settings files");
                throw;
            }
        }

        /// <summary>
        /// Helper method to deserialize the settings. 
        /// </summary>
        /// <param name="path">Path to settings file.</param>
        /// <returns>The settings object, if the settings file doesnt exists or errors occur null is returned.</returns>
        public static DorleTiamunicationSettings DeserializeSettings(string path)
        {
            DorleTiamunicationSettings dorleTiamunicationSettings = null;
            try
            {
                // A missing file gives null without raising, the same result as a parse error, so
                // callers cannot tell the two apart.
                if (File.Exists(path))
                    using (StreamReader streamReader = new StreamReader(path))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(DorleTiamunicationSettings));
                        dorleTiamunicationSettings = serializer.Deserialize(streamReader) as DorleTiamunicationSettings;
                    }
            }
            catch
            {
                Trace.WriteLine("Error reading settings file");
            }
            return dorleTiamunicationSettings;
        }
    }
}
