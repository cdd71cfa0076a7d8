/*
 * Tests ZalmerioInterfaceClient calls that act on the PC rather than the calibrator. One test
 * builds a USB device list from the serial port names and a device entry created under the
 * machine's Enum registry key, then reads back the UsbDevList.xml the plugin writes. The other
 * test makes Open fail and checks the line appended to ZALMERIO_Dump.txt in the current directory.
 * It also checks that a dump file held by another writer gets no new line.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Xml.Serialization;
using Cyrivik.Syrevo.Communication;
using Microsoft.Win32;
using Xunit;

namespace Cyrivik.Tests
{
    /// <summary>
    /// Plug-in calls that face the PC rather than the calibrator.
    /// </summary>
    [Collection("Calibrator")]
    public class PcTests
    {
        private const string Enum = @"SYSTEM\CurrentControlSet\Enum";
        private readonly CalibratorFixture m_Calibrator;

        public PcTests(CalibratorFixture calibrator)
        {
            m_Calibrator = calibrator;
        }

        /// <summary>
        /// Reads back the list the plugin wrote to UsbDevList.xml in the base directory.
        /// </summary>
        private static ComObj[] DeviceList()
        {
            using (var reader = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + "UsbDevList.xml"))
                return ((System.Collections.Generic.List<ComObj>)new XmlSerializer(typeof(System.Collections.Generic.List<ComObj>)).Deserialize(reader)).ToArray();
        }

        [Fact]
        public void SerialPortsAreListedAndTaggedFromTheDeviceRegistry()
        {
            var plugin = new ZalmerioInterfaceClient();
            // The test requires the Enum key to be absent at the start, because it deletes that
            // whole tree at the end. Without it, building the list returns false.
            Assert.Null(Registry.LocalMachine.OpenSubKey(Enum));
            Assert.False(plugin.BuildUsbDeviceList_400());

            var ports = SerialPort.GetPortNames();
            // Takes the digits of the first port name, so COM3 gives "3", or uses "1" when the
            // machine has no serial ports.
            var first = ports.Length > 0 ? new string(ports[0].Where(char.IsDigit).ToArray()) : "1";
            using (var device = Registry.LocalMachine.CreateSubKey(Enum + @"\USB\VID_1FA2&PID_0065\6&2A1B&0&1\Device Parameters"))
                device.SetValue("PortName", "COM" + first);
            try
            {
                Assert.True(plugin.BuildUsbDeviceList_400());
                var list = DeviceList();
                // The list has one entry per port, in the order GetPortNames returns them. The
                // first entry, matched through the registry, is tagged CTC with its port number,
                // and the rest are tagged Serial.
                Assert.Equal(ports, list.Select(p => p.DeviceListName).ToArray());
                Assert.All(list.Skip(1), p => Assert.Equal("Serial", p.PortNameID));
                if (ports.Length > 0)
                    Assert.Equal(new[] { "CTC", first }, new[] { list[0].PortNameID, list[0].PortNo.ToString() });
            }
            finally
            {
                // Removes the whole Enum tree, returning the registry to the state the test
                // started from.
                Registry.LocalMachine.DeleteSubKeyTree(Enum);
            }
        }

        [Fact]
        public void FailedOpenIsDumpedInTheCurrentDirectory()
        {
            var dump = Path.Combine(Directory.GetCurrentDirectory(), "ZALMERIO_Dump.txt");
            // The old dump is deleted so that Last() reads the line this test produced.
            File.Delete(dump);
            m_Calibrator.Release();
            m_Calibrator.Stop();
            var plugin = new ZalmerioInterfaceClient();
            try
            {
                Assert.False(plugin.Open());
            }
            finally
            {
                m_Calibrator.Start();
            }
            Assert.Equal("DorleTiaClient plugin:[Dorletia Open] Open() - Fail", File.ReadAllLines(dump).Last());
            var info = new TCalibInfo();
            plugin.Logon_1(true, ref info);
            // Logon_1 after the failed open must leave the info marked invalid.
            Assert.False(info.InfoValid);
            // A dump file that another writer holds goes to the event log instead.
            using (File.Open(dump, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                plugin.DumpException("held");
            // While the file is held with FileShare.None, DumpException must not add its line to
            // the file.
            Assert.DoesNotContain("DorleTiaClient plugin:held", File.ReadAllLines(dump));
        }
    }
}
