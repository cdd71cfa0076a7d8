/*
 * Translates between a plain-text command line protocol and telegram objects.
 * GetTelegramFromCmdLine lowercases and tokenizes a line, uses the first token to pick a telegram
 * class from the translate table, creates it by reflection and fills its Value from the remaining
 * tokens for set commands. It then stamps the request type, protocol version, a rising sequence
 * number and the COM channel. CreateResponse goes the other way: it renders a reply telegram as
 * one angle-bracketed text line, mostly in the same token order as the matching set command's
 * arguments. Between calls only the translate table, fixed at construction, and the sequence
 * counter are kept.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.Telegrams;
using Cyrivik.Syrevo.Communication.Telegrams.JCAPI.AccessManager;
using Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibratorManager;
using Cyrivik.Syrevo.Communication.Telegrams.JCAPI.SensorManager;
using Cyrivik.Syrevo.Communication.Utilities;
using SibRTDPort = Cyrivik.Syrevo.Communication.Telegrams.JCAPI.SensorManager.SibRTDPort;

#endregion

namespace Cyrivik.Syrevo.Communication
{
    /// <summary>
    /// Each instance keeps its own sequence counter, so telegrams built by two instances can carry
    /// the same ReplySequenceNumber.
    /// </summary>
    internal class AsciiCom
    {
        /// <summary>
        /// None of these three strings is a key in translate, so GetTelegramFromCmdLine rejects
        /// each with an unknown-command ArgumentException; for *IDN? the trailing ? is stripped
        /// first and *idn is looked up.
        /// </summary>
        public const string AsciiComActivate = "ascii+";
        public const string AsciiComDeactivate = "ascii-";
        public const string AsciiComActivateAndReturnId = "*IDN?";
        /// <summary>
        /// Last reply sequence number handed out; it starts at 0 and is pre-incremented per built
        /// telegram.
        /// </summary>
        private int sequenceCounter;
        /// <summary>
        /// Maps the lowercase command word to its telegram class. Keys must stay lowercase because
        /// the incoming line is lowercased before the lookup, so a mixed-case key would never
        /// match.
        /// </summary>
        private readonly Dictionary<string, Type> translate;

        public AsciiCom()
        {
            // Lookup is exact on the whole first token with any trailing ? removed, so a new
            // command needs both an entry here and, if it takes arguments, a set branch in
            // GetTelegramFromCmdLine and a reply branch in CreateResponse.
            translate = new Dictionary<string, Type>
            {
                {"logon", typeof (LogOn)},
                {"logoff", typeof (LogOff)},
                {"isloggedon", typeof (IsLoggedOn)},
                {"livesensors", typeof (LiveSensors)},
                {"settemperature", typeof (SETTemperature)},
                {"calibratordevice", typeof (CalibratorDevice)},
                {"temperatureunit", typeof (TemperatureUnit)},
                {"numberofsetdecimals", typeof (NumberOfSetDecimals)},
                {"numberofreaddecimals", typeof (NumberOfReadDecimals)},
                {"numberoftruedecimals", typeof (NumberOfTrueDecimals)},
                {"numberofsensordecimals", typeof (NumberOfSensorDecimals)},
                {"userminmaxsettemperature", typeof (UserMinMaxSetTemperature)},
                {"sloperate", typeof (SlopeRate)},
                {"stabilitysetup", typeof (StabilitySetup)},
                {"factoryminmaxsettemperature", typeof (FactoryMinMaxSetTemperature)},
                {"sibport", typeof (SibPort)},
                {"sibtcport", typeof (SibTCPort)},
                {"sibrtdport", typeof (SibRTDPort)},
                {"sibvoltageport", typeof (SibVoltagePort)},
                {"sibcurrentport", typeof (SibCurrentPort)},
                {"useexternalreferencesensor", typeof (UseExternalReferenceSensor)},
                {"enablesetfollowsxref", typeof (EnableSetFollowsXREF)},
                {"enablesetfollowsxdiff", typeof (EnableSetFollowsXDIFF)},
                {"sensorconverttotemperature", typeof (SensorConvertToTemperature)},
                {"xrefconverttotemperature", typeof (XRefConvertToTemperature)},
                {"stirrerspeed", typeof (StirrerSpeed)},
                {"calibrationdate", typeof (CalibrationDate)},
                {"ribcalibrationdate", typeof (RIBCalibrationDate)},
                {"sibcalibrationdate", typeof (SIBCalibrationDate)},
                {"ribxrefport", typeof (RibXREFPort)},
                {"ribxdiffport", typeof (RibXDIFFPort)}
            };
        }

        /// <summary>
        /// Walks typeToCheck and then each of its base classes, and reports whether any of them is
        /// a constructed form of the open generic genericType. For example, with
        /// TelegramValue&lt;&gt; and a class whose base is TelegramValue&lt;int&gt;, the second
        /// step matches. Only the base-class chain is followed, not implemented interfaces.
        /// </summary>
        private static bool IsTypeDerivedFromGenericType(Type typeToCheck, Type genericType)
        {
            while (true)
            {
                // Reaching object means the whole chain was checked without a match.
                if (typeToCheck == typeof (object))
                {
                    return false;
                }
                // A null start, or an interface type, whose BaseType is null, ends the walk with
                // false.
                if (typeToCheck == null)
                {
                    return false;
                }
                // Compares the open definition, so any type argument counts as a match.
                if (typeToCheck.IsGenericType && typeToCheck.GetGenericTypeDefinition() == genericType)
                {
                    return true;
                }
                typeToCheck = typeToCheck.BaseType;
            }
        }

        /// <summary>
        /// Turns one command line into a request telegram. It returns null for a null or empty
        /// line, or for a line whose first token is empty. It throws ArgumentException for an
        /// unknown command, a wrong argument count, or a value command that takes no arguments. A
        /// value that does not parse lets the FormatException or ArgumentException from
        /// double.Parse, int.Parse, bool.Parse or Enum.Parse escape unchanged. Numbers are parsed
        /// with the invariant culture, after commas have already been turned into points.
        /// </summary>
        public Telegram GetTelegramFromCmdLine(string cmdLine)
        {
            // Null and empty lines yield null rather than an exception, so callers must test the
            // result.
            if (string.IsNullOrEmpty(cmdLine))
            {
                return null;
            }
            // Commas become points first, so 300,5 and 300.5 both parse under the invariant
            // culture, and a comma can never separate arguments. Splitting on a single space means
            // two spaces in a row add an empty token, which shifts the argument count or fails to
            // parse.
            var parts = cmdLine.Replace(',', '.').ToLower().Split(' ');
            // A leading space makes the first token empty, which returns null just like an empty
            // line.
            if (parts.Length == 0 || parts[0].Equals(string.Empty))
            {
                return null;
            }
            // A query is marked only by a ? at the end of the command token. The ? is stripped
            // before the lookup, so settemperature? looks up settemperature.
            var isQuery = parts[0].EndsWith("?");
            var cmd = isQuery ? parts[0].Remove(parts[0].Length - 1, 1) : parts[0];
            Type clazz;
            // On a miss TryGetValue leaves clazz null, which the next check turns into an
            // exception.
            translate.TryGetValue(cmd, out clazz);
            if (clazz == null)
            {
                throw new ArgumentException(string.Format("Unknown command {0}", cmd));
            }
            Telegram t;
            // The three login classes without arguments skip all value handling. isloggedon? takes
            // this path as a query, and a bare logon as a set request. With extra tokens they fall
            // through to the generic check below.
            if ((clazz == typeof (LogOn) || clazz == typeof (LogOff) || clazz == typeof (IsLoggedOn)) && parts.Length == 1)
            {
                t = (Telegram) Activator.CreateInstance(clazz);
            }
            else
            {
                // Every other class must descend from TelegramValue<>, because the branches below
                // cast the instance to TelegramValue<T> to store the parsed argument.
                if (!IsTypeDerivedFromGenericType(clazz, typeof (TelegramValue<>)))
                {
                    throw new ArgumentException(string.Format("Class of type {0} does not take arguments", clazz.Name));
                }
                // Multi-token set layouts, in order after the command. stabilitysetup takes IREF
                // time, IREF tolerance in kelvin, IREF extended time, XREF time, XREF tolerance,
                // SENSOR time, SENSOR tolerance, then true or false. sibtcport takes mode name,
                // manual temperature in kelvin and sensor type. sibrtdport takes wire count and
                // sensor type; its measuring current and UseTrueOhm are fixed, not read.
                // sibvoltageport and sibcurrentport take low and high temperature in kelvin, then
                // low and high input. Sensor types are uppercased because the whole line was
                // lowercased, so k becomes K.
                t = (Telegram) Activator.CreateInstance(clazz);
                // Single-value set layouts: settemperature and sloperate take one kelvin number,
                // so settemperature 300,5 gives 300.5 K. temperatureunit and sibport take an enum
                // name matched without case. The four decimals commands and stirrerspeed take an
                // integer. userminmaxsettemperature takes max first, so userminmaxsettemperature
                // 400 250 sets max 400 K and min 250 K. A branch below is chosen only when both
                // the class and the token count match.
                if (isQuery)
                {
                    // A query carries no arguments, so settemperature? 300 throws here.
                    if (parts.Length != 1)
                    {
                        throw new ArgumentException("incorrect number of parameters");
                    }
                }
                else if (clazz == typeof (SETTemperature) && parts.Length == 2)
                {
                    ((TelegramValue<Temperature>) t).Value = Temperature.FromKelvin(double.Parse(parts[1], CultureInfo.InvariantCulture));
                }
                else if (clazz == typeof (TemperatureUnit) && parts.Length == 2)
                {
                    ((TelegramValue<TemperatureUnitType>) t).Value = (TemperatureUnitType) Enum.Parse(typeof (TemperatureUnitType), parts[1], true);
                }
                else if (
                    (clazz == typeof (NumberOfSetDecimals) || clazz == typeof (NumberOfReadDecimals) || clazz == typeof (NumberOfTrueDecimals) ||
                     clazz == typeof (NumberOfSensorDecimals) || clazz == typeof (StirrerSpeed)) && parts.Length == 2)
                {
                    ((TelegramValue<int>) t).Value = int.Parse(parts[1]);
                }
                else if (clazz == typeof (UserMinMaxSetTemperature) && parts.Length == 3)
                {
                    ((TelegramValue<MinMaxTemperatureInfo>) t).Value = new MinMaxTemperatureInfo
                                                                           {
                                                                               MaxTemperature = Temperature.FromKelvin(double.Parse(parts[1], CultureInfo.InvariantCulture)),
                                                                               MinTemperature = Temperature.FromKelvin(double.Parse(parts[2], CultureInfo.InvariantCulture))
                                                                           };
                }
                else if (clazz == typeof (SlopeRate) && parts.Length == 2)
                {
                        ((TelegramValue<TemperatureSpan>) t).Value = TemperatureSpan.FromKelvin(double.Parse(parts[1], CultureInfo.InvariantCulture));
                }
                else if (clazz == typeof (StabilitySetup) && parts.Length == 9)
                {
                    ((TelegramValue<StabilitySetupInfo>) t).Value = new StabilitySetupInfo
                                                                     {
                                                                         IREFStabilityTime = (JCDouble) double.Parse(parts[1], CultureInfo.InvariantCulture),
                                                                         IREFStabilityTolerance = TemperatureSpan.FromKelvin(double.Parse(parts[2], CultureInfo.InvariantCulture)),
                                                                         IREFExtendedStabilityTime = (JCDouble) double.Parse(parts[3], CultureInfo.InvariantCulture),
                                                                         XREFStabilityTime = (JCDouble) double.Parse(parts[4], CultureInfo.InvariantCulture),
                                                                         XREFStabilityTolerance = TemperatureSpan.FromKelvin(double.Parse(parts[5], CultureInfo.InvariantCulture)),
                                                                         SENSORStabilityTime = (JCDouble) double.Parse(parts[6], CultureInfo.InvariantCulture),
                                                                         SENSORStabilityTolerance = TemperatureSpan.FromKelvin(double.Parse(parts[7], CultureInfo.InvariantCulture)),
                                                                         SENSORStabilityEnabled = bool.Parse(parts[8])
                                                                     };
                }
                else if (clazz == typeof (SibPort) && parts.Length == 2)
                {
                    ((TelegramValue<SensorType>) t).Value = (SensorType) Enum.Parse(typeof (SensorType), parts[1], true);
                }
                else if (clazz == typeof (SibTCPort) && parts.Length == 4)
                {
                    ((SibTCPort) t).Value = new PortSibTCInfo
                    {
                        ColdJunction =
                            new ColdJunctionCompensationInfo
                            {
                                Mode =
                                    (ColdJunctionCompensationInfo.CompensationMode)
                                    Enum.Parse(typeof (ColdJunctionCompensationInfo.CompensationMode), parts[1], true),
                                ManualTemp = Temperature.FromKelvin(double.Parse(parts[2], CultureInfo.InvariantCulture))
                            },
                        SensorType = parts[3].ToUpper()
                    };
                }
                else if (clazz == typeof (SibRTDPort) && parts.Length == 3)
                {
                    ((TelegramValue<PortSibRTDInfo>) t).Value = new PortSibRTDInfo
                                                                    {
                                                                        Config =
                                                                            new RTDConfigInfo
                                                                                {
                                                                                    Wires = int.Parse(parts[1]),
                                                                                    MeasuringCurrent = (JCDouble) 0.00025,
                                                                                    UseTrueOhm = true
                                                                                },
                                                                        SensorType = parts[2].ToUpper()
                                                                    };
                }
                else if (clazz == typeof (SibVoltagePort) && parts.Length == 5)
                {
                    ((TelegramValue<PortSibVoltageInfo>) t).Value = new PortSibVoltageInfo
                                                                        {
                                                                            Conversion =
                                                                                new LinearSensorConversion
                                                                                    {
                                                                                        LowTemp = Temperature.FromKelvin(double.Parse(parts[1], CultureInfo.InvariantCulture)),
                                                                                        HighTemp = Temperature.FromKelvin(double.Parse(parts[2], CultureInfo.InvariantCulture)),
                                                                                        LowInput = (JCDouble) double.Parse(parts[3], CultureInfo.InvariantCulture),
                                                                                        HighInput = (JCDouble) double.Parse(parts[4], CultureInfo.InvariantCulture)
                                                                                    }
                                                                        };
                }
                else if (clazz == typeof (SibCurrentPort) && parts.Length == 5)
                {
                    ((TelegramValue<PortSibCurrentInfo>) t).Value = new PortSibCurrentInfo
                                                                        {
                                                                            Conversion =
                                                                                new LinearSensorConversion
                                                                                    {
                                                                                        LowTemp = Temperature.FromKelvin(double.Parse(parts[1], CultureInfo.InvariantCulture)),
                                                                                        HighTemp = Temperature.FromKelvin(double.Parse(parts[2], CultureInfo.InvariantCulture)),
                                                                                        LowInput = (JCDouble) double.Parse(parts[3], CultureInfo.InvariantCulture),
                                                                                        HighInput = (JCDouble) double.Parse(parts[4], CultureInfo.InvariantCulture)
                                                                                    }
                                                                        };
                }
                else if (clazz == typeof (UseExternalReferenceSensor) || clazz == typeof (EnableSetFollowsXDIFF) ||
                         clazz == typeof (EnableSetFollowsXREF) || clazz == typeof (SensorConvertToTemperature) ||
                         clazz == typeof (XRefConvertToTemperature))
                {
                    // These five classes are matched by class alone, so the count is checked
                    // inside. bool.Parse accepts only true or false, and the line is already
                    // lowercase.
                    if (parts.Length == 2)
                    {
                        ((TelegramValue<bool>) t).Value = bool.Parse(parts[1]);
                    }
                    else
                    {
                        throw new ArgumentException("incorrect number of parameters");
                    }
                }
                else
                {
                    // Reached by a known class with the wrong token count. A set line for a class
                    // with no branch above, such as livesensors or calibrationdate, ends in an
                    // ArgumentException either here or at the earlier derivation check.
                    throw new ArgumentException("incorrect number of parameters");
                }
            }
            if (t != null)
            {
                // Stamping happens only after every argument has parsed, so a line that throws
                // uses up no sequence number. Queries become GetRequest, and all other lines,
                // including a bare logon, become SetRequest.
                t.TelegramType = isQuery ? TelegramCommandType.GetRequest : TelegramCommandType.SetRequest;
                t.ProtocolVersion = Telegram.CURRENT_PROTOCOL_VERSION;
                // Because of the pre-increment, the first telegram built by this instance is
                // numbered 1, the second 2.
                t.ReplySequenceNumber = ++sequenceCounter;
                // Every telegram built here is marked for the COM transport, whatever channel the
                // line actually came from.
                t.ComChannel = DorleTiamunicationSettings.TransportLayerType.COM;
            }
            return t;
        }

        /// <summary>
        /// Renders a reply telegram as one text line ending in a newline. An error wins over the
        /// telegram type. Event, GetResponse, SetResponse and CallResponse each have a form, and
        /// any other type, such as a request, gives an empty string. Temperatures and spans are
        /// written in kelvin whatever unit the device is set to.
        /// </summary>
        public string CreateResponse(Telegram telegram)
        {
            var sb = new StringBuilder();
            // The runtime class name becomes the tag after the kind, as in <SetResponse
            // SETTemperature>.
            var clazz = telegram.GetType();
            // Only the exception message is written between <Error and >, without the telegram
            // class name.
            if (telegram.Error != null)
            {
                sb.Append("<Error ");
                sb.Append(telegram.Error.CaughtException.Message);
                sb.AppendLine(">");
            }
            else if (telegram.TelegramType == TelegramCommandType.Event)
            {
                sb.AppendLine("<Event " + clazz.Name + ">");
            }
            else if (telegram.TelegramType == TelegramCommandType.GetResponse)
            {
                // Get replies list their values, space-separated, after the class name. A class
                // with no branch below still produces <GetResponse Name >, with a trailing space
                // before the bracket.
                sb.Append("<GetResponse ");
                sb.Append(clazz.Name);
                sb.Append(" ");
                // Writes 41 tokens: READ, TRUE, SENSOR and XDIFF blocks of nine fields each, then
                // switch closed, set decimals and unit. Each block holds ConvertToTemperature,
                // InputType, InputValue, TemperatureValue in kelvin, stability Tolerance in
                // kelvin, RequiredSeconds, Seconds, NumberOfDecimals and SetFollows. The TRUE and
                // XDIFF blocks are each preceded by their name.
                if (clazz == typeof (LiveSensors))
                {
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.READData.ConvertToTemperature);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.READData.Input.InputType);
                    sb.Append(" ");
                    sb.Append((double) ((TelegramValue<LogicalSensorsInfo>) telegram).Value.READData.Input.InputValue);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.READData.Input.TemperatureValue.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.READData.Stability.Tolerance.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.READData.Stability.RequiredSeconds);
                    sb.Append(" ");
                    sb.Append((double) ((TelegramValue<LogicalSensorsInfo>) telegram).Value.READData.Stability.Seconds);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.READData.NumberOfDecimals);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.READData.SetFollows);
                    sb.Append(" ");
                    // Spaces in the name become underscores and a null name becomes the word null,
                    // so the name stays one token and later positions do not shift.
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.TRUEData.Name != null ? ((TelegramValue<LogicalSensorsInfo>) telegram).Value.TRUEData.Name.Replace(' ', '_') : "null");
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.TRUEData.ConvertToTemperature);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.TRUEData.Input.InputType);
                    sb.Append(" ");
                    sb.Append((double) ((TelegramValue<LogicalSensorsInfo>) telegram).Value.TRUEData.Input.InputValue);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.TRUEData.Input.TemperatureValue.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.TRUEData.Stability.Tolerance.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.TRUEData.Stability.RequiredSeconds);
                    sb.Append(" ");
                    sb.Append((double) ((TelegramValue<LogicalSensorsInfo>) telegram).Value.TRUEData.Stability.Seconds);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.TRUEData.NumberOfDecimals);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.TRUEData.SetFollows);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.SENSORData.ConvertToTemperature);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.SENSORData.Input.InputType);
                    sb.Append(" ");
                    sb.Append((double) ((TelegramValue<LogicalSensorsInfo>) telegram).Value.SENSORData.Input.InputValue);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.SENSORData.Input.TemperatureValue.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.SENSORData.Stability.Tolerance.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.SENSORData.Stability.RequiredSeconds);
                    sb.Append(" ");
                    sb.Append((double) ((TelegramValue<LogicalSensorsInfo>) telegram).Value.SENSORData.Stability.Seconds);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.SENSORData.NumberOfDecimals);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.SENSORData.SetFollows);
                    sb.Append(" ");
                    // Same name handling as for TRUE, keeping the XDIFF fields at fixed positions.
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.XDIFFData.Name != null ? ((TelegramValue<LogicalSensorsInfo>) telegram).Value.XDIFFData.Name.Replace(' ', '_') : "null");
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.XDIFFData.ConvertToTemperature);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.XDIFFData.Input.InputType);
                    sb.Append(" ");
                    sb.Append((double) ((TelegramValue<LogicalSensorsInfo>) telegram).Value.XDIFFData.Input.InputValue);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.XDIFFData.Input.TemperatureValue.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.XDIFFData.Stability.Tolerance.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.XDIFFData.Stability.RequiredSeconds);
                    sb.Append(" ");
                    sb.Append((double) ((TelegramValue<LogicalSensorsInfo>) telegram).Value.XDIFFData.Stability.Seconds);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.XDIFFData.NumberOfDecimals);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.XDIFFData.SetFollows);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.SwitchData.IsClosed);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.NumberOfSetDecimals);
                    sb.Append(" ");
                    sb.Append(((TelegramValue<LogicalSensorsInfo>) telegram).Value.TemperatureUnit);
                }
                else if (clazz == typeof (SETTemperature))
                {
                    // The set temperature is written as a kelvin number, matching the unit the
                    // settemperature argument is read in.
                    var value = ((SETTemperature) telegram).Value;
                    sb.Append(value.ToValue(TemperatureUnitType.Kelvin));
                }
                else if (clazz == typeof (CalibratorDevice))
                {
                    // Writes 20 tokens starting with the serial. Only the serial gets the
                    // underscore and null treatment, so the positions of later fields rely on the
                    // other values containing no spaces.
                    var value = ((CalibratorDevice) telegram).Value;
                    sb.Append(value.Serial != null ? value.Serial.Replace(' ', '_') : "null");
                    sb.Append(" ");
                    sb.Append(value.ProtocolVersion);
                    sb.Append(" ");
                    sb.Append(value.ModelId);
                    sb.Append(" ");
                    sb.Append(value.CBSWVersion);
                    sb.Append(" ");
                    sb.Append(value.CBHWVersion);
                    sb.Append(" ");
                    sb.Append(value.Model);
                    sb.Append(" ");
                    sb.Append(value.ModelVariant);
                    sb.Append(" ");
                    sb.Append(value.HasSilentMode);
                    sb.Append(" ");
                    sb.Append(value.HasFPSC);
                    sb.Append(" ");
                    sb.Append(value.HasStirrer);
                    sb.Append(" ");
                    // Max comes before min for both the factory and the user limits, the same
                    // order used by the MinMax replies below.
                    sb.Append(value.FactoryMinMaxSetTemperature.MaxTemperature.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append(value.FactoryMinMaxSetTemperature.MinTemperature.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append(value.MinMaxSetTemperature.MaxTemperature.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append(value.MinMaxSetTemperature.MinTemperature.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append(value.MainFreq);
                    sb.Append(" ");
                    sb.Append(value.MainFreqAccepted);
                    sb.Append(" ");
                    sb.Append(value.EnableReferenceInputBoardFailed);
                    sb.Append(" ");
                    sb.Append(value.EnableSensorInputBoardFailed);
                    sb.Append(" ");
                    sb.Append(value.IsReferenceInputBoardCalibrated);
                    sb.Append(" ");
                    sb.Append(value.IsSensorInputBoardCalibrated);
                }
                else if (clazz == typeof (TemperatureUnit))
                {
                    // The enum is written by its name, the same form temperatureunit accepts as an
                    // argument.
                    var value = ((TemperatureUnit) telegram).Value;
                    sb.Append(value);
                }
                else if (clazz == typeof (NumberOfSetDecimals) || clazz == typeof (NumberOfReadDecimals) ||
                         clazz == typeof (NumberOfTrueDecimals) || clazz == typeof (NumberOfSensorDecimals) ||
                         clazz == typeof (StirrerSpeed))
                {
                    // These are the same five integer classes that take one integer as a set
                    // argument.
                    var value = ((TelegramValue<int>) telegram).Value;
                    sb.Append(value);
                }
                else if (clazz == typeof (SlopeRate))
                {
                    var value = ((SlopeRate) telegram).Value;
                    sb.Append(value.ToValue(TemperatureUnitType.Kelvin));
                }
                else if (clazz == typeof (StabilitySetup))
                {
                    // Writes the same eight fields in the same order as the stabilitysetup set
                    // arguments.
                    var value = ((StabilitySetup) telegram).Value;
                    sb.Append((double) value.IREFStabilityTime);
                    sb.Append(" ");
                    sb.Append(value.IREFStabilityTolerance.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append((double) value.IREFExtendedStabilityTime);
                    sb.Append(" ");
                    sb.Append((double) value.XREFStabilityTime);
                    sb.Append(" ");
                    sb.Append(value.XREFStabilityTolerance.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append((double) value.SENSORStabilityTime);
                    sb.Append(" ");
                    sb.Append(value.SENSORStabilityTolerance.ToValue(TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append(value.SENSORStabilityEnabled);
                }
                else if (clazz == typeof (FactoryMinMaxSetTemperature) || clazz == typeof (UserMinMaxSetTemperature))
                {
                    // Max then min, the same order userminmaxsettemperature expects its arguments
                    // in.
                    sb.Append(((TelegramValue<MinMaxTemperatureInfo>) telegram).Value.MaxTemperature.ToValue(
                        TemperatureUnitType.Kelvin));
                    sb.Append(" ");
                    sb.Append(((TelegramValue<MinMaxTemperatureInfo>) telegram).Value.MinTemperature.ToValue(
                        TemperatureUnitType.Kelvin));
                }
                else if (clazz == typeof (SibPort))
                {
                    sb.Append(((SibPort) telegram).Value);
                }
                else if (clazz == typeof (SibTCPort))
                {
                    var value = ((SibTCPort) telegram).Value;
                    // A null sensor type is written as null so the reply always has three value
                    // tokens.
                    var sensorType = value.SensorType == null ? "null" : value.SensorType;
                    sb.AppendFormat("{0} {1} {2}", value.ColdJunction.Mode,
                        value.ColdJunction.ManualTemp.ToValue(TemperatureUnitType.Kelvin),
                        sensorType);
                }
                else if (clazz == typeof (SibRTDPort))
                {
                    var value = ((SibRTDPort) telegram).Value;
                    var sensorType = value.SensorType == null ? "null" : value.SensorType;
                    // Only wires and sensor type are written; the measuring current and UseTrueOhm
                    // set at parse time are not echoed.
                    sb.AppendFormat("{0} {1}", value.Config.Wires, sensorType);
                }
                else if (clazz == typeof (SibVoltagePort))
                {
                    var value = ((SibVoltagePort) telegram).Value;
                    // Low temperature, high temperature, low input and high input, the same order
                    // as the sibvoltageport set arguments.
                    sb.AppendFormat("{0} {1} {2} {3}", value.Conversion.LowTemp.ToValue(TemperatureUnitType.Kelvin),
                        value.Conversion.HighTemp.ToValue(TemperatureUnitType.Kelvin), value.Conversion.LowInput.Value, value.Conversion.HighInput.Value);
                }
                else if (clazz == typeof (SibCurrentPort))
                {
                    var value = ((SibCurrentPort) telegram).Value;
                    // Same four-token layout as the voltage port, matching the sibcurrentport set
                    // arguments.
                    sb.AppendFormat("{0} {1} {2} {3}", value.Conversion.LowTemp.ToValue(TemperatureUnitType.Kelvin),
                        value.Conversion.HighTemp.ToValue(TemperatureUnitType.Kelvin), value.Conversion.LowInput.Value, value.Conversion.HighInput.Value);
                }
                else if (clazz == typeof (IsLoggedOn) || clazz == typeof (UseExternalReferenceSensor) ||
                         clazz == typeof (EnableSetFollowsXDIFF) || clazz == typeof (EnableSetFollowsXREF) ||
                         clazz == typeof (SensorConvertToTemperature) || clazz == typeof (XRefConvertToTemperature))
                {
                    // IsLoggedOn shares this branch with the five boolean set commands, since all
                    // of them are read as TelegramValue<bool>.
                    var value = ((TelegramValue<bool>) telegram).Value;
                    sb.Append(value);
                }
                else if (clazz == typeof (CalibrationDate) || clazz == typeof (RIBCalibrationDate) ||
                         clazz == typeof (SIBCalibrationDate))
                {
                    var value = ((TelegramValue<DateTime>) telegram).Value;
                    // yyyy MMMM dd writes the year, the full month name and the day, giving three
                    // space-separated tokens.
                    sb.Append(value.ToString("yyyy MMMM dd"));
                }
                else if (clazz == typeof (RibXREFPort))
                {
                    // Writes serial, max and min physical value, calibration date (three tokens),
                    // trimmed calibration initials and calibration period, then a coefficient
                    // block for RTD sensors.
                    var value = ((RibXREFPort) telegram).Value;
                    sb.Append(value.Teds.SerialNumberExtended);
                    sb.Append(" ");
                    sb.Append(value.Teds.Sensor.MaxPhysVal);
                    sb.Append(" ");
                    sb.Append(value.Teds.Sensor.MinPhysVal);
                    sb.Append(" ");
                    sb.Append(value.Teds.Sensor.CalDate.ToString("yyyy MMMM dd"));
                    sb.Append(" ");
                    sb.Append(value.Teds.Sensor.CalInitials.Trim());
                    sb.Append(" ");
                    sb.Append(value.Teds.Sensor.CalPeriod);
                    sb.Append(" ");
                    // Only RTD sensors get coefficients. Any other map method leaves the line
                    // ending with the space written after CalPeriod.
                    if (value.Teds.Sensor.MapMeth == SensorTemplate.MapMethEnum.RTD)
                    {
                        var value1 = (SensorTemplateRtd) value.Teds.Sensor;
                        // Exact type comparison: a subclass of either coefficient type matches
                        // neither branch and prints no coefficients.
                        if (value1.Coef.GetType() == typeof (SensorTemplateRtd.RtdCoefCvD))
                        {
                            var coef = (value1.Coef as SensorTemplateRtd.RtdCoefCvD);
                            // The coefficient class name comes first, so a reader can tell whether
                            // the four CvD values or the thirteen ITS-90 values follow.
                            sb.Append(coef.GetType().Name);
                            sb.Append(" ");
                            sb.Append(coef.R0);
                            sb.Append(" ");
                            sb.Append(coef.A);
                            sb.Append(" ");
                            sb.Append(coef.B);
                            sb.Append(" ");
                            sb.Append(coef.C);
                        }
                        else if (value1.Coef.GetType() == typeof (SensorTemplateRtd.RtdCoefIts90))
                        {
                            // Writes thirteen values after the name, from RTPW through W.
                            var coef = (value1.Coef as SensorTemplateRtd.RtdCoefIts90);
                            sb.Append(coef.GetType().Name);
                            sb.Append(" ");
                            sb.Append(coef.RTPW);
                            sb.Append(" ");
                            sb.Append(coef.ALR);
                            sb.Append(" ");
                            sb.Append(coef.BLR);
                            sb.Append(" ");
                            sb.Append(coef.CLR);
                            sb.Append(" ");
                            sb.Append(coef.C2LR);
                            sb.Append(" ");
                            sb.Append(coef.C3LR);
                            sb.Append(" ");
                            sb.Append(coef.C4LR);
                            sb.Append(" ");
                            sb.Append(coef.C5LR);
                            sb.Append(" ");
                            sb.Append(coef.AHR);
                            sb.Append(" ");
                            sb.Append(coef.BHR);
                            sb.Append(" ");
                            sb.Append(coef.CHR);
                            sb.Append(" ");
                            sb.Append(coef.DHR);
                            sb.Append(" ");
                            sb.Append(coef.W);
                        }
                    }
                }
                else if (clazz == typeof (RibXDIFFPort))
                {
                    // Same leading fields as the XREF port except that the calibration initials
                    // are not written.
                    var value = ((RibXDIFFPort) telegram).Value;
                    sb.Append(value.Teds.SerialNumberExtended);
                    sb.Append(" ");
                    sb.Append(value.Teds.Sensor.MaxPhysVal);
                    sb.Append(" ");
                    sb.Append(value.Teds.Sensor.MinPhysVal);
                    sb.Append(" ");
                    sb.Append(value.Teds.Sensor.CalDate.ToString("yyyy MMMM dd"));
                    sb.Append(" ");
                    sb.Append(value.Teds.Sensor.CalPeriod);
                    sb.Append(" ");
                    // Only thermocouple sensors get a coefficient block: type, then coefficients
                    // A, B and C.
                    if (value.Teds.Sensor.MapMeth == SensorTemplate.MapMethEnum.Thermocouple)
                    {
                        // An as cast is used, but MapMeth was already checked to be Thermocouple.
                        var value1 = value.Teds.Sensor as SensorTemplateTc;
                        sb.Append(value1.Type);
                        sb.Append(" ");
                        sb.Append(value1.TcCoefA);
                        sb.Append(" ");
                        sb.Append(value1.TcCoefB);
                        sb.Append(" ");
                        sb.Append(value1.TcCoefC);
                    }
                }

                // Closes every GetResponse form, including classes that wrote no values.
                sb.AppendLine(">");
            }
            else if (telegram.TelegramType == TelegramCommandType.SetResponse)
            {
                // Set and call replies carry no values, only the class name.
                sb.AppendFormat("<SetResponse {0}>{1}", clazz.Name, Environment.NewLine);
            }
            else if (telegram.TelegramType == TelegramCommandType.CallResponse)
            {
                sb.AppendFormat("<CallResponse {0}>{1}", clazz.Name, Environment.NewLine);
            }
            // Types not handled above fall through with nothing appended, giving an empty string.
            return sb.ToString();
        }
    }
}
