/*
 * Checks the building blocks under the plug-in without a device. It covers XMLManager turning
 * telegrams into bytes and back, CESemaphore counting, and TelegramParser reading header lines. It
 * also covers AsciiCom mapping text commands to request telegrams and replies to text lines, the
 * Temperature and TemperatureSpan conversions, and the value types' XML schemas. Each test builds
 * its own objects, and only the culture check changes thread state, which it puts back.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using System.Xml.Schema;
using Cyrivik.Syrevo.Communication;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.Telegrams;
using Cyrivik.Syrevo.Communication.Telegrams.JCAPI.AccessManager;
using Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibratorManager;
using Cyrivik.Syrevo.Communication.Telegrams.JCAPI.SensorManager;
using Cyrivik.Syrevo.Communication.Utilities;
using Xunit;

namespace Cyrivik.Tests
{
    /// <summary>
    /// The rules the jobs rest on: telegram framing and serialization, the text protocol's
    /// parsing, temperature units and the value types' schemas.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void ValueTelegramGoesThroughTheSerializerAndBack()
        {
            var serializer = new XMLManager();
            var sent = new UserMinMaxSetTemperature
            {
                Value = new MinMaxTemperatureInfo { MinTemperature = Temperature.FromCelsius(-10), MaxTemperature = Temperature.NaN },
                TelegramType = TelegramCommandType.SetRequest, ReplySequenceNumber = 7, ProtocolVersion = 1
            };
            // GetBytes serializes using the given type, and GetTelegram needs that type's full
            // name to read the bytes back.
            var bytes = serializer.GetBytes(sent, sent.GetType());
            var read = (UserMinMaxSetTemperature)serializer.GetTelegram(bytes, sent.GetType().FullName);
            Assert.Equal(-10, read.Value.MinTemperature.Celsius, 9);
            // NaN survives the round trip as NaN.
            Assert.True(read.Value.MaxTemperature.IsNaN);
            Assert.Equal(TelegramCommandType.SetRequest, read.TelegramType);
            Assert.Equal(7, read.ReplySequenceNumber);

            var reply = new TelegramValue<bool> { Value = true };
            Assert.True(((TelegramValue<bool>)serializer.GetTelegram(serializer.GetBytes(reply, reply.GetType()), reply.GetType().FullName)).Value);
            // Malformed XML gives null rather than an exception.
            Assert.Null(serializer.GetTelegram(Encoding.UTF8.GetBytes("<broken"), sent.GetType().FullName));
            // DetermineType finds the telegram type from the serialized text alone.
            Assert.Equal(typeof(SerialNumber), serializer.DetermineType(Encoding.UTF8.GetString(serializer.GetBytes(new SerialNumber { Value = "x" }, typeof(SerialNumber)))));
            // A telegram type declared outside the library serializes as well.
            Assert.NotEmpty(serializer.GetBytes(new CallerTelegram { Value = "x" }, typeof(CallerTelegram)));

            var values = new XmlSerializer(typeof(JCDouble[]));
            var text = new StringWriter();
            // JCDouble converts implicitly from double, and double.MaxValue keeps its exact value
            // through XML.
            values.Serialize(text, new JCDouble[] { 1.5, double.MaxValue });
            Assert.Equal(new[] { 1.5, double.MaxValue }, Array.ConvertAll((JCDouble[])values.Deserialize(new StringReader(text.ToString())), v => v.Value));
        }

        /// <summary>
        /// A telegram type of the library's caller, not of the library.
        /// </summary>
        public class CallerTelegram : TelegramValue<string>
        {
        }

        [Fact]
        public void SemaphoreCountsEachSignalOnce()
        {
            var semaphore = new CESemaphore();
            // No signal has been given yet, so the wait times out and returns false.
            Assert.False(semaphore.Wait(50));
            semaphore.Signal();
            Assert.True(semaphore.Wait(50));
            // The one signal was used up by the previous wait, which leaves Count at 0.
            Assert.False(semaphore.Wait(50));
            Assert.Equal(0, semaphore.Count);
        }

        [Fact]
        public void HeaderLinesAreReadUpToTheBlankLine()
        {
            var header = new TelegramHeader { Length = "12", Seq = "3", Type = "A.B" };
            var stream = new MemoryStream(header.GetBytes());
            var read = new TelegramHeader();
            var line = string.Empty;
            // ParseHeader returns true for each header line and false at the blank line that ends
            // the header.
            while (TelegramParser.ParseHeader(stream, read, ref line)) { }
            Assert.Equal(new[] { "12", "3", "A.B" }, new[] { read.Length, read.Seq, read.Type });
            // AddHeader splits at the first colon only, so the value keeps its own colon.
            Assert.True(read.AddHeader("Type: a:b"));
            Assert.Equal("a:b", read.Type);
            // A line without a colon is rejected.
            Assert.False(read.AddHeader("ascii+"));
            // A stream that ends before the blank line throws IOException.
            Assert.Throws<IOException>(() => TelegramParser.ParseHeader(new MemoryStream(Encoding.ASCII.GetBytes("Seq:1")), read, ref line));
        }

        [Fact]
        public void TextCommandsBecomeRequestTelegrams()
        {
            var ascii = new AsciiCom();
            // Command names ignore case, values are in Kelvin, and a comma is read as the decimal
            // point, so 300,5 gives 300.5 K.
            var set = (SETTemperature)ascii.GetTelegramFromCmdLine("SetTemperature 300,5");
            Assert.Equal(TelegramCommandType.SetRequest, set.TelegramType);
            Assert.Equal(300.5, set.Value.Kelvin, 9);
            // The first number is the maximum and the second is the minimum.
            var limits = (UserMinMaxSetTemperature)ascii.GetTelegramFromCmdLine("userminmaxsettemperature 400 250");
            Assert.Equal(400, limits.Value.MaxTemperature.Kelvin, 9);
            Assert.Equal(250, limits.Value.MinTemperature.Kelvin, 9);
            // A trailing question mark turns the command into a GetRequest.
            var query = ascii.GetTelegramFromCmdLine("sloperate?");
            Assert.IsType<SlopeRate>(query);
            Assert.Equal(TelegramCommandType.GetRequest, query.TelegramType);
            // The value 3 follows the two telegrams this AsciiCom built before, so the order of
            // these calls matters.
            Assert.Equal(3, query.ReplySequenceNumber);
            Assert.IsType<LogOn>(ascii.GetTelegramFromCmdLine("logon"));
            // An empty line yields null.
            Assert.Null(ascii.GetTelegramFromCmdLine(""));
            // Unknown commands, arguments after a query and arguments to commands that take none
            // give ArgumentException, while a non-numeric value gives FormatException.
            Assert.Throws<ArgumentException>(() => ascii.GetTelegramFromCmdLine("warpdrive 9"));
            Assert.Throws<ArgumentException>(() => ascii.GetTelegramFromCmdLine("sloperate? 1"));
            Assert.Throws<ArgumentException>(() => ascii.GetTelegramFromCmdLine("livesensors 1"));
            Assert.Throws<FormatException>(() => ascii.GetTelegramFromCmdLine("stirrerspeed fast"));
            var culture = Thread.CurrentThread.CurrentCulture;
            // Under a culture whose decimal separator is a comma, a dot still parses as the
            // decimal point, and the finally block restores the culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(310.25, ((SETTemperature)ascii.GetTelegramFromCmdLine("settemperature 310.25")).Value.Kelvin, 9);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void RepliesBecomeTextLines()
        {
            var ascii = new AsciiCom();
            // A reply line is the telegram type and name in angle brackets, plus the value when
            // there is one, followed by Environment.NewLine.
            Assert.Equal("<GetResponse SlopeRate 0.5>" + Environment.NewLine,
                ascii.CreateResponse(new SlopeRate { Value = TemperatureSpan.FromKelvin(0.5), TelegramType = TelegramCommandType.GetResponse }));
            Assert.Equal("<SetResponse SETTemperature>" + Environment.NewLine,
                ascii.CreateResponse(new SETTemperature { TelegramType = TelegramCommandType.SetResponse }));
            var refused = new SETTemperature { TelegramType = TelegramCommandType.SetResponse, Error = new CalibratorErrorInfo { CaughtException = new CalibratorException { Message = "too hot" } } };
            // An error replaces the whole line with its message.
            Assert.Equal("<Error too hot>" + Environment.NewLine, ascii.CreateResponse(refused));
        }

        [Fact]
        public void TemperaturesConvertBetweenUnits()
        {
            // 32 °F is 0 °C, which is 273.15 K.
            var t = Temperature.FromFahrenheit(32);
            Assert.Equal(273.15, t.Kelvin, 9);
            Assert.Equal(0, t.Celsius, 9);
            // 100 °C converts to 212 °F.
            Assert.Equal(212, Temperature.FromValue(100, TemperatureUnitType.Celsius).ToValue(TemperatureUnitType.Fahrenheit), 9);
            Assert.Equal(0, Temperature.FromKelvin(0).Kelvin);
            // An unset Temperature is NaN.
            Assert.True(default(Temperature).IsNaN);
            // double.MaxValue in Celsius is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => Temperature.FromCelsius(double.MaxValue));
            // 2.5 rounds up to 3, not to the even 2 that Math.Round gives by default.
            Assert.Equal(3, Temperature.FromKelvin(2.5).Round(TemperatureUnitType.Kelvin, 0));
            // The difference of two temperatures is a span: 30 °C − 20 °C = 10 K.
            Assert.Equal(10, (Temperature.FromCelsius(30) - Temperature.FromCelsius(20)).Kelvin, 9);
            Assert.Equal(Temperature.NaN, Temperature.Min(Temperature.NaN, Temperature.NaN));
            // Min skips NaN and returns NaN only when both arguments are NaN.
            Assert.Equal(Temperature.FromCelsius(5), Temperature.Min(Temperature.NaN, Temperature.FromCelsius(5)));
        }

        [Fact]
        public void TemperatureSpansConvertWithoutOffset()
        {
            var span = TemperatureSpan.FromCelsius(10);
            Assert.Equal(10, span.Kelvin, 9);
            // A span has no offset: 10 °C of span is 10 K and 18 °F, and 9 °F of span is 5 °C.
            Assert.Equal(18, span.Fahrenheit, 9);
            Assert.Equal(5, TemperatureSpan.FromValue(9, TemperatureUnitType.Fahrenheit).Celsius, 9);
            Assert.Equal(2.5, (span / 4).Kelvin, 9);
            // An infinite span is refused.
            Assert.Throws<ArgumentException>(() => TemperatureSpan.FromKelvin(double.PositiveInfinity));
        }

        [Fact]
        public void ValueTypesGiveTheirComplexTypeFromTheEmbeddedSchema()
        {
            var set = new XmlSchemaSet();
            // Each GetSchema adds its embedded schema to the set and returns the complex type
            // named after the value type, whose first attribute is val.
            var types = new[] { JCDouble.GetSchema(set), Temperature.GetSchema(set), TemperatureSpan.GetSchema(set) };
            Assert.Equal(new[] { "JCDouble", "Temperature", "TemperatureSpan" }, Array.ConvertAll(types, t => t.Name));
            Assert.All(types, t => Assert.Equal("val", ((XmlSchemaAttribute)t.Attributes[0]).Name));
            set.Compile();
            // After compiling, the set holds one schema per value type.
            Assert.Equal(3, set.Count);
            // A null set throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => JCDouble.GetSchema(null));
        }
    }
}
