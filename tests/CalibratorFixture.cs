using System;
using System.Net;
using System.Threading;
using CalibratorStandIn;
using Cyrivik.Syrevo.Communication;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.JCEngine;
using Cyrivik.Syrevo.Communication.Utilities;
using Xunit;

namespace Cyrivik.Tests
{
    /// <summary>
    /// The calibrator stand-in's engine served by DorleTiaServer on this machine's TCP port 17001,
    /// where the TransportSetting.xml beside the library points the plug-in.
    /// </summary>
    public sealed class CalibratorFixture : IDisposable
    {
        private IDisposable m_Server;

        public CalibratorFixture()
        {
            Start();
        }

        public CalibratorEngine Engine { get; private set; }

        public void Start()
        {
            Engine = new CalibratorEngine();
            // COM9 is not on this machine: the stand-in serves TCP all the same.
            m_Server = Engine.Serve(DorleTiamunicationSettings.DefaultPort, "COM9");
        }

        /// <summary>
        /// Runs a use with the calibrator out of remote mode, as when it is operated on its own
        /// panel, and puts it back in remote mode afterwards.
        /// </summary>
        public void OutsideRemoteMode(Action use)
        {
            Engine.SetMode(RemoteModeType.Local);
            try
            {
                use();
            }
            finally
            {
                Engine.SetMode(RemoteModeType.Remote);
            }
        }

        public void Stop()
        {
            m_Server.Dispose();
            Thread.Sleep(300);
        }

        /// <summary>
        /// Opens the plug-in as a host does, in remote mode. The server takes one client at a time
        /// and listens again shortly after the last one left, so a refused open is tried again.
        /// </summary>
        public ZalmerioInterfaceClient OpenPlugin()
        {
            for (int attempt = 0; ; attempt++)
            {
                var plugin = new ZalmerioInterfaceClient();
                if (plugin.Open())
                {
                    Assert.Equal(1, plugin.Remote_2(true, 1));
                    return plugin;
                }
                plugin.Close();
                Assert.True(attempt < 20, "the calibrator stand-in does not answer");
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Connects a DorleTiaClient to this machine's loopback address, as a library caller does.
        /// </summary>
        public DorleTiaClient OpenClient()
        {
            Release();
            for (int attempt = 0; ; attempt++)
            {
                var client = new DorleTiaClient();
                if (client.OpenTCPIPConnection(IPAddress.Loopback.GetAddressBytes()))
                    return client;
                client.Dispose();
                Assert.True(attempt < 20, "the calibrator stand-in does not answer");
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Closes a connection and gives the server the moment it needs to listen again.
        /// </summary>
        public static void Closed()
        {
            Thread.Sleep(300);
        }

        private ZalmerioInterfaceClient m_Plugin;

        /// <summary>
        /// The plug-in connection the plug-in tests share; opened on first use.
        /// </summary>
        public ZalmerioInterfaceClient Plugin
        {
            get { return m_Plugin ?? (m_Plugin = OpenPlugin()); }
        }

        /// <summary>
        /// Closes the shared plug-in connection, so that a test can connect on its own.
        /// </summary>
        public void Release()
        {
            if (m_Plugin == null)
                return;
            m_Plugin.Close();
            m_Plugin = null;
            Closed();
        }

        public void Dispose()
        {
            Release();
            m_Server.Dispose();
        }
    }

    [CollectionDefinition("Calibrator")]
    public class CalibratorCollection : ICollectionFixture<CalibratorFixture>
    {
    }
}
