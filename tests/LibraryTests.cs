/*
 * Runs DorleTiaClient and its managers against the CalibratorEngine served by the fixture. Each
 * result is checked through the client, and often also directly on the engine's state. With and
 * the tests that open a client themselves always dispose it and call CalibratorFixture.Closed, so
 * the next test finds the server free. Tests that need no server, or a different engine, stop the
 * fixture's server and restart it in a finally block. Server refusals are read as messages through
 * Refusal.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Cyrivik.Syrevo.Communication;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.JCEngine;
using Cyrivik.Syrevo.Communication.Telegrams;
using Cyrivik.Syrevo.Communication.Utilities;
using CalibratorStandIn;
using Xunit;

namespace Cyrivik.Tests
{
    /// <summary>
    /// What other callers do with the library: DorleTiaClient and its managers against the
    /// calibrator stand-in served by DorleTiaServer.
    /// </summary>
    [Collection("Calibrator")]
    public class LibraryTests
    {
        private readonly CalibratorFixture m_Calibrator;

        public LibraryTests(CalibratorFixture calibrator)
        {
            m_Calibrator = calibrator;
        }

        /// <summary>
        /// Gives direct access to the server-side state, so tests can check what a client call
        /// changed there.
        /// </summary>
        private CalibratorEngine Engine { get { return m_Calibrator.Engine; } }

        /// <summary>
        /// Runs the body with a fresh client. Dispose and then Closed run even when an assertion
        /// throws, so one failing test does not leave the connection held.
        /// </summary>
        private void With(Action<DorleTiaClient> use)
        {
            var client = m_Calibrator.OpenClient();
            try
            {
                use(client);
            }
            finally
            {
                client.Dispose();
                CalibratorFixture.Closed();
            }
        }

        /// <summary>
        /// Assert.Throws requires exactly DorleTiaServerException, so no exception or another type
        /// fails the test. The return value is the message of the server-side exception the client
        /// exception carries.
        /// </summary>
        private static string Refusal(Action call)
        {
            return Assert.Throws<DorleTiaServerException>(call).ServerExceptionThrown.Message;
        }

        [Fact]
        public void PluginOpensAndClosesTheConnection()
        {
            m_Calibrator.Release();
            var plugin = m_Calibrator.OpenPlugin();
            // Opening the plugin logs on at the engine, and closing it logs off.
            Assert.True(Engine.Access.IsLoggedOn);
            plugin.Close();
            Assert.False(Engine.Access.IsLoggedOn);
            CalibratorFixture.Closed();
        }

        [Fact]
        public void DefaultConnectionSettingsAreWhatOpenReads()
        {
            m_Calibrator.Release();
            // With the settings file deleted, Open has no transport settings and fails.
            // CreateDefaultConnectionSettings writes the file, and a new instance then reads port
            // 17001 from it.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TransportSetting.xml"));
            Assert.False(new DorleTia().Open());
            new DorleTia().CreateDefaultConnectionSettings();
            var dorleTia = new DorleTia();
            Assert.True(dorleTia.TransportLayerValid);
            Assert.Contains("Port: 17001", dorleTia.GetConnectionString());
            // The 5000 ms send timeout bounds the wait while no server is listening.
            var client = new DorleTiaClient { SendTimeOut = 5000 };
            m_Calibrator.Stop();
            try
            {
                // Open must return false rather than throw when the server is stopped.
                Assert.False(client.Open());
            }
            finally
            {
                m_Calibrator.Start();
            }
            CalibratorFixture.Closed();
            // The same client that failed to open earlier now opens and logs on, so a failed Open
            // leaves it usable.
            Assert.True(client.Open());
            Assert.True(client.AccessManager.LogOn());
            client.Dispose();
            CalibratorFixture.Closed();
        }

        [Fact]
        public void AccessManagerLogsOnAndOffAndReportsTheChange()
        {
            With(client =>
            {
                var changed = new ManualResetEvent(false);
                // The handler is attached before LogOn so the change is not missed. WaitOne allows
                // up to 5 s because the event can arrive on another thread after LogOn returns.
                client.AccessManager.RemoteStatusChanged += () => changed.Set();
                Assert.True(client.AccessManager.LogOn());
                Assert.True(client.AccessManager.IsLoggedOn);
                Assert.Equal(RemoteModeType.Remote, client.AccessManager.Mode);
                Assert.True(changed.WaitOne(5000));
                client.AccessManager.LogOff();
                Assert.False(client.AccessManager.IsLoggedOn);
            });
        }

        [Fact]
        public void CalibratorManagerKeepsSettingsSlots()
        {
            With(client =>
            {
                var manager = client.CalibratorManager;
                client.SensorManager.NumberOfReadDecimals = 3;
                // Slot 2 stores 3 decimals. Changing the live value to 1 afterwards leaves the
                // slot at 3, and loading the slot restores 3.
                manager.SaveSettings(2);
                client.SensorManager.NumberOfReadDecimals = 1;
                Assert.Equal(3, manager.SettingsList[2].Settings.READNumDecimals);
                manager.LoadSettings(2);
                Assert.Equal(3, client.SensorManager.NumberOfReadDecimals);
                // Slot 4 was never saved, so loading it is refused by the server.
                Assert.Equal("Settings slot 4 is empty", Refusal(() => manager.LoadSettings(4)));
            });
        }

        [Fact]
        public void CalibratorManagerConvertsTheClockAndReachesTheDevice()
        {
            With(client =>
            {
                var manager = client.CalibratorManager;
                var local = new DateTime(2026, 7, 1, 12, 0, 0);
                // The conversion must match the PC's own local-to-UTC conversion, and converting
                // back must give the original time.
                Assert.Equal(System.TimeZoneInfo.ConvertTimeToUtc(local, System.TimeZoneInfo.Local), manager.CalibratorTimeToUtc(local));
                Assert.Equal(local, manager.CalibratorTimeFromUtc(manager.CalibratorTimeToUtc(local)));
                Assert.NotEmpty(manager.CalibratorAllTimeZones);
                manager.CalibratorTimeZone = new Cyrivik.Syrevo.Communication.JCDAO.TimeZoneInfo { ZoneName = "UTC", ZoneID = 3 };
                Assert.Equal("UTC", manager.CalibratorTimeZone.ZoneName);
                manager.PlaySound(SoundType.Stable);
                Assert.Equal(SoundType.Stable, Engine.Calibrator.LastSound);
                Assert.Equal(5, manager.HardwareRevision.CBRevision);
                // The call must report success, and OptionCode must then read the same value; the
                // u suffix makes the comparison unsigned.
                Assert.True(manager.SetOptionCode(0x55, 12));
                Assert.Equal(0x55u, manager.OptionCode);
                manager.SetFactoryDefaults();
                // After SetFactoryDefaults the read decimals are expected back at 2.
                Assert.Equal(2, client.SensorManager.NumberOfReadDecimals);
            });
        }

        [Fact]
        public void SensorManagerReachesPortsAdjustmentsAndStatuses()
        {
            With(client =>
            {
                var sensors = client.SensorManager;
                sensors.SibRTDPort = new PortSibRTDInfo { Config = new RTDConfigInfo { Wires = 3, MeasuringCurrent = 0.001 }, SensorType = "PT100" };
                Assert.Equal(3, sensors.SibRTDPort.Config.Wires);
                sensors.SibTCPortAdjustment = new InputAdjustmentInfo { A = 0.99, B = 0.01 };
                Assert.Equal(0.99, sensors.SibTCPortAdjustment.A.Value);
                // After a 90 °C set point, the test expects both the TC1 status and the live READ
                // data to report 90 °C to 6 decimals.
                sensors.SETTemperature = Temperature.FromCelsius(90);
                Assert.Equal(90, sensors.SensorTC1Status.Input.TemperatureValue.Celsius, 6);
                Assert.Equal(90, sensors.LiveSensors.READData.Input.TemperatureValue.Celsius, 6);
                Assert.Contains(sensors.SUTSensorList, s => s.Type == SensorType.RTD);
                sensors.StartServiceDataCollection(new[] { ServiceCollectionTypes.Triac, ServiceCollectionTypes.Heat });
                sensors.StopServiceDataCollection(new[] { ServiceCollectionTypes.Heat });
                // Starting two collections and stopping one leaves only Triac active; the array
                // comparison also checks order.
                Assert.Equal(new[] { ServiceCollectionTypes.Triac }, Engine.Sensors.ActiveServiceCollections.ToArray());
            });
        }

        [Fact]
        public void CalibrationTestKeepsWorkOrdersAndResults()
        {
            With(client =>
            {
                var test = client.CalibrationTest;
                // Setting up a partial work order assigns a non-empty UniqueID and makes it the
                // current work order.
                var order = test.SetupPartialWorkOrder(new WorkOrderInfo { ID = "P-1", TestType = CalibrationTestType.AutoStep });
                Assert.NotEqual(Guid.Empty, order.UniqueID);
                Assert.Equal(order.UniqueID, test.CurrentWorkOrder);
                Assert.Equal("P-1", test.AutoStepWorkOrder.ID);
                // Results are written straight into the engine's work order, so no real test run
                // is needed. Of the two results, only the second has a reference serial.
                Engine.Test.Workorders.Single(w => w.UniqueID == order.UniqueID).CalibrationResults = new CalibrationTestResultList
                {
                    CalibrationTestResults = new[] { new CalibrationTestResultInfo(), new CalibrationTestResultInfo { ReferenceSensorSerial = "R2" } }
                };
                Assert.Single(test.AutoStepResults);
                // Deleting result 0 must leave only the result with serial R2.
                test.WorkorderDeleteResult(order.UniqueID, 0);
                Assert.Equal("R2", test.Workorders.Single(w => w.UniqueID == order.UniqueID).CalibrationResults.CalibrationTestResults.Single().ReferenceSensorSerial);
                Assert.Equal(CalibrationTestState.NotRunning, test.Status.State);
                var changed = new ManualResetEvent(false);
                test.CalibrationTestStatusChanged += () => changed.Set();
                // Start takes a target temperature; the engine records the command, the state
                // becomes Running, and the status event fires.
                test.CalibrationTestCommand(CalibrationTestCmd.Start, Temperature.FromCelsius(50));
                Assert.Equal(CalibrationTestCmd.Start, Engine.Test.LastCommand);
                Assert.Equal(CalibrationTestState.Running, test.Status.State);
                Assert.True(changed.WaitOne(5000));
                // Stop needs no target, so Temperature.NaN is passed.
                test.CalibrationTestCommand(CalibrationTestCmd.Stop, Temperature.NaN);
                Assert.Equal(CalibrationTestState.Stopped, test.Status.State);
                test.WorkorderDelete(order.UniqueID);
                Assert.Empty(test.Workorders.Where(w => w.UniqueID == order.UniqueID));
            });
        }

        [Fact]
        public void EventsFromTheCalibratorReachTheClientHandlers()
        {
            With(client =>
            {
                var set = new ManualResetEvent(false);
                var xref = new ManualResetEvent(false);
                var xdiff = new ManualResetEvent(false);
                client.SensorManager.SETTemperatureChanged += () => set.Set();
                client.SensorManager.RibXREFPortChanged += () => xref.Set();
                client.SensorManager.RibXDIFFPortChanged += () => xdiff.Set();
                client.SensorManager.SETTemperature = Temperature.FromCelsius(45);
                // Setting each port to its current value is enough to raise its changed event.
                // WaitAll requires all three events within 5 s.
                client.SensorManager.RibXREFPort = client.SensorManager.RibXREFPort;
                client.SensorManager.RibXDIFFPort = client.SensorManager.RibXDIFFPort;
                Assert.True(WaitHandle.WaitAll(new WaitHandle[] { set, xref, xdiff }, 5000));
            });
        }

        [Fact]
        public void ServerRefusesTelegramsOutsideRemoteMode()
        {
            With(client =>
            {
                // The set point is set first, so the check afterwards can show that the refused
                // read changed nothing.
                client.SensorManager.SETTemperature = Temperature.FromCelsius(45);
                m_Calibrator.OutsideRemoteMode(() =>
                {
                    // Outside remote mode an ordinary read is refused, but LogOn is still accepted
                    // and succeeds.
                    Assert.Equal("Telegram not allowed", Refusal(() => { var t = client.SensorManager.SETTemperature; }));
                    Assert.True(client.AccessManager.LogOn());
                });
                Assert.Equal(45, client.SensorManager.SETTemperature.Celsius, 6);
            });
        }

        [Fact]
        public void ServerRefusesRestrictedTelegramsOnPtcModels()
        {
            m_Calibrator.Release();
            // The fixture's server is stopped so that a separate engine, reporting the PTC_155
            // model, can serve the same default port. The fixture's OpenClient then connects to
            // that engine.
            m_Calibrator.Stop();
            var ptc = new CalibratorEngine();
            ptc.Calibrator.ModelId = (int)ModelType.PTC_155;
            try
            {
                using (ptc.Serve(DorleTiamunicationSettings.DefaultPort, null))
                {
                    var client = m_Calibrator.OpenClient();
                    // On this model RibXDIFFPort is refused as restricted, while RibXREFPort is
                    // still answered.
                    Assert.Equal("Telegram restricted", Refusal(() => { var p = client.SensorManager.RibXDIFFPort; }));
                    Assert.NotNull(client.SensorManager.RibXREFPort);
                    client.Dispose();
                    CalibratorFixture.Closed();
                }
            }
            finally
            {
                // The fixture's server restarts even when an assertion fails, so later tests find
                // it listening.
                m_Calibrator.Start();
            }
        }

        [Fact]
        public void ServerRefusesOldProtocolVersions()
        {
            m_Calibrator.Release();
            using (var dorleTia = new DorleTia())
            {
                var reply = new ManualResetEvent(false);
                Telegram received = null;
                // The reply arrives on another thread; received is assigned before the event is
                // set, so it is filled once WaitOne returns true.
                dorleTia.OnTelegramReceived += (sender, e) => { received = e.Data; reply.Set(); };
                dorleTia.SetupTransportLayer(DorleTiamunicationSettings.DefaultSettings());
                Assert.True(dorleTia.Open());
                var xml = "<?xml version=\"1.0\"?><SerialNumber Seq=\"0\"><ProtocolVersion>0</ProtocolVersion>" +
                          "<TelegramType>get-request</TelegramType></SerialNumber>";
                // The hand-written XML claims protocol version 0. The test asserts SendTelegram
                // does not return -1, so the send itself must succeed.
                Assert.NotEqual(-1, dorleTia.SendTelegram(xml, typeof(Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibratorManager.SerialNumber).FullName));
                Assert.True(reply.WaitOne(5000));
                // The refusal comes back as an error inside the reply telegram rather than as a
                // thrown exception.
                Assert.StartsWith("Telegram has incorrect protocol version 0", received.Error.CaughtException.Message);
            }
            CalibratorFixture.Closed();
        }
    }
}
