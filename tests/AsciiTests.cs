/*
 * Exercises the calibrator's text protocol over a raw TCP socket. A terminal switches to text with
 * "ascii+", sends commands, and reads one reply line for each. It then switches back with "ascii-"
 * and sends a framed XML telegram, which shows that XML parsing resumes and that values set in
 * text mode hold. A second test ends text sessions by a normal close and by a reset, then checks
 * the next client. The last test checks that a COM connection to an absent port fails.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.JCEngine;
using Cyrivik.Syrevo.Communication.Telegrams;
using Cyrivik.Syrevo.Communication.Telegrams.JCAPI.SensorManager;
using Cyrivik.Syrevo.Communication.Utilities;
using Xunit;

namespace Cyrivik.Tests
{
    /// <summary>
    /// A terminal's text session on the calibrator's TCP port, and the COM link as far as this
    /// machine has one.
    /// </summary>
    [Collection("Calibrator")]
    public class AsciiTests
    {
        private readonly CalibratorFixture m_Calibrator;

        public AsciiTests(CalibratorFixture calibrator)
        {
            m_Calibrator = calibrator;
        }

        /// <summary>
        /// Opens a loopback connection on the default port. The 10-second read timeout makes a
        /// missing reply fail the test with an IOException instead of blocking forever.
        /// </summary>
        private static TcpClient Terminal()
        {
            var tcp = new TcpClient();
            tcp.Connect(IPAddress.Loopback, DorleTiamunicationSettings.DefaultPort);
            tcp.GetStream().ReadTimeout = 10000;
            return tcp;
        }

        /// <summary>
        /// Writes one newline-terminated ASCII command and returns exactly one reply line, so every
        /// command used here must answer with a single line. Pass the same reader for a whole
        /// session, because StreamReader buffers ahead and a new one could drop bytes.
        /// </summary>
        private static string Send(NetworkStream stream, StreamReader reader, string line)
        {
            var bytes = Encoding.ASCII.GetBytes(line + "\n");
            stream.Write(bytes, 0, bytes.Length);
            return reader.ReadLine();
        }

        [Fact]
        public void TerminalSetsAndQueriesInTextThenReturnsToXml()
        {
            m_Calibrator.Release();
            using (var tcp = Terminal())
            {
                var stream = tcp.GetStream();
                // One reader serves the whole text session. Later binary reads go straight to the
                // stream, which works only because every reply was read in full before the next
                // command was sent, leaving nothing buffered in the reader.
                var reader = new StreamReader(stream, Encoding.ASCII);
                Assert.Equal("<ASCII protocol activated>", Send(stream, reader, "ascii+"));
                Assert.StartsWith("<CallResponse", Send(stream, reader, "logon"));
                Assert.Equal("<SetResponse SETTemperature>", Send(stream, reader, "settemperature 300.5"));
                // The value set in text mode is echoed back in the same form it was written.
                Assert.Equal("<GetResponse SETTemperature 300.5>", Send(stream, reader, "settemperature?"));
                Assert.Equal("<Error Invalid command or argument(s)>", Send(stream, reader, "warpdrive 9"));
                // A set point beyond the user limits is refused with an error line, and the
                // session stays open for further commands.
                Assert.Equal("<Error Set temperature 900 K is outside the user limits>", Send(stream, reader, "settemperature 900"));
                // The identity reply must carry the serial number of the engine behind the server.
                Assert.StartsWith("<GetResponse CalibratorDevice " + m_Calibrator.Engine.Calibrator.SerialNumber + " ", Send(stream, reader, "*IDN?"));

                // No reply line is read after "ascii-"; the next bytes on the socket are already a
                // binary header and body.
                var ascii = Encoding.ASCII.GetBytes("ascii-\n");
                stream.Write(ascii, 0, ascii.Length);
                var serializer = new XMLManager();
                var body = serializer.GetBytes(new SETTemperature { TelegramType = TelegramCommandType.GetRequest, ProtocolVersion = 1 }, typeof(SETTemperature));
                // The header's Length is the body's byte count written as a string. Seq "5" is
                // what the reply must return as ReplySequenceNumber.
                var header = new TelegramHeader { Length = body.Length.ToString(), Seq = "5", Version = "1.0.0.0", Type = typeof(SETTemperature).FullName }.GetBytes();
                stream.Write(header, 0, header.Length);
                stream.Write(body, 0, body.Length);

                var replyHeader = new TelegramHeader();
                var line = string.Empty;
                // ParseHeader is called until it returns false, filling replyHeader; line carries
                // the partly read text between calls.
                while (TelegramParser.ParseHeader(stream, replyHeader, ref line)) { }
                var data = new byte[int.Parse(replyHeader.Length)];
                // Read can return fewer bytes than asked, so the loop keeps reading until the
                // buffer holds the whole body.
                for (int read = 0; read < data.Length; )
                    read += stream.Read(data, read, data.Length - read);
                var reply = (SETTemperature)serializer.GetTelegram(data, replyHeader.Type);
                Assert.Equal(TelegramCommandType.GetResponse, reply.TelegramType);
                Assert.Equal(5, reply.ReplySequenceNumber);
                // 300.5 K was set through text and is read here through XML, so both protocols act
                // on the same engine state.
                Assert.Equal(300.5, reply.Value.Kelvin, 9);
            }
            CalibratorFixture.Closed();
        }

        [Fact]
        public void TerminalLeavingInTextModeLeavesTheNextClientInXml()
        {
            m_Calibrator.Release();
            using (var tcp = Terminal())
            {
                var stream = tcp.GetStream();
                // The first terminal disposes its client normally while still in text mode.
                Assert.Equal("<ASCII protocol activated>", Send(stream, new StreamReader(stream, Encoding.ASCII), "ascii+"));
            }
            CalibratorFixture.Closed();
            using (var tcp = Terminal())
            {
                // A terminal that resets the connection rather than closing it.
                Assert.Equal("<ASCII protocol activated>", Send(tcp.GetStream(), new StreamReader(tcp.GetStream(), Encoding.ASCII), "ascii+"));
                // Linger on with a zero timeout makes Dispose send a reset instead of a normal
                // close; setting it this late is enough, because it only acts at close.
                tcp.LingerState = new LingerOption(true, 0);
            }
            CalibratorFixture.Closed();
            // The plugin, as the next client, must get 1 from Remote_2, which the test takes as
            // proof that the server left text mode behind.
            Assert.Equal(1, m_Calibrator.Plugin.Remote_2(false, 0));
        }

        [Fact]
        public void ComConnectionToAMissingPortFailsCleanly()
        {
            // Opening a port number that is not present must return false rather than throw.
            using (var client = new DorleTiaClient())
                Assert.False(client.OpenCOMConnection(99));
        }
    }
}
