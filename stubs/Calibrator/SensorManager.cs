// Stand-in for the calibrator device: its sensor manager. Settings are kept as set; the readings
// are worked out from the set temperature, the port setup and the coefficients, as if the block
// had settled at the set-point.
using System;
using System.Collections.Generic;
using System.Linq;
using Cyrivik.Syrevo.App.Engine.Managers;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.JCEngine;
using Cyrivik.Syrevo.Communication.Utilities;

namespace CalibratorStandIn
{
    public class SensorManager : ISensorManagerInternal
    {
        private const double SeebeckVoltPerKelvin = 41e-6;
        private readonly CalibratorEngine m_Engine;
        private Temperature m_SetTemperature = Temperature.FromCelsius(25);
        private DateTime m_SetTime = DateTime.Now;
        private PortRibXDIFFInfo m_RibXDIFFPort = new PortRibXDIFFInfo();

        public SensorManager(CalibratorEngine engine)
        {
            m_Engine = engine;
            UserMinMaxSetTemperature = FactoryMinMaxSetTemperature.Copy();
            CbIREFPort = new PortCbIREFInfo { Coefficients = new TemperatureCalcCoefficientsInfo { R0 = 100, A = 3.9083e-3, B = -5.775e-7, C = -4.183e-12 } };
            CbTC1Port = new PortCbTC1Info { Coefficients = new TemperatureCalcCoefficientsInfo { R0 = 0, A = 0, B = 1, C = 0 } };
            CbTC2Port = new PortCbTC2Info { Coefficients = new TemperatureCalcCoefficientsInfo { R0 = 0, A = 0, B = 1, C = 0 } };
            SibVoltagePortAdjustment = Adjustment(); SibCurrentPortAdjustment = Adjustment(); SibTCPortAdjustment = Adjustment();
            SibCJCPortAdjustment = Adjustment(); SibRTD400PortAdjustment = Adjustment(); SibRTD4000PortAdjustment = Adjustment();
            RibXRefPortAdjustment = Adjustment(); RibXDiffPortAdjustment = Adjustment();
            NumberOfSensorDecimals = 2;
            SensorUnderTest = "SUT";
            SensorVisible = true;
            ActiveServiceCollections = new List<ServiceCollectionTypes>();
        }

        private static InputAdjustmentInfo Adjustment()
        {
            return new InputAdjustmentInfo { A = 1, B = 0 };
        }

        private CalibratorConfigData Config { get { return m_Engine.Config; } }

        /// <summary>
        /// Temperature of the calibrator's surroundings, which the cold junction follows.
        /// </summary>
        public Temperature Ambient { get; set; } = Temperature.FromCelsius(23);

        public List<ServiceCollectionTypes> ActiveServiceCollections { get; private set; }

        public event MethodInvoker RibXREFPortChanged;
        public event MethodInvoker RibXDIFFPortChanged;
        public event MethodInvoker SETTemperatureChanged;

        #region Settings
        /// <summary>
        /// The device refuses a set-point outside the user limits.
        /// </summary>
        public Temperature SETTemperature
        {
            get { return m_SetTemperature; }
            set
            {
                if (!UserMinMaxSetTemperature.WithinLimits(value))
                    throw new IllegalTemperatureException("Set temperature " + value.Kelvin + " K is outside the user limits");
                m_SetTemperature = value;
                m_SetTime = DateTime.Now;
                CalibratorEngine.Raise(SETTemperatureChanged);
            }
        }

        public int NumberOfSetDecimals { get { return Config.SETNumDecimals; } set { Config.SETNumDecimals = value; } }
        public int NumberOfReadDecimals { get { return Config.READNumDecimals; } set { Config.READNumDecimals = value; } }
        public int NumberOfTrueDecimals { get { return Config.TRUENumDecimals; } set { Config.TRUENumDecimals = value; } }
        public int NumberOfSensorDecimals { get { return Config.SENSORNumDecimals; } set { Config.SENSORNumDecimals = value; } }
        public bool SensorConvertToTemperature { get { return Config.SENSORConvertToTemp; } set { Config.SENSORConvertToTemp = value; } }
        public bool XRefConvertToTemperature { get { return Config.TRUEConvertToTemp; } set { Config.TRUEConvertToTemp = value; } }
        public PortSibVoltageInfo SibVoltagePort { get { return Config.VolSibPortType; } set { Config.VolSibPortType = value; } }
        public PortSibCurrentInfo SibCurrentPort { get { return Config.CurrentSibPortType; } set { Config.CurrentSibPortType = value; } }
        public PortSibTCInfo SibTCPort { get { return Config.TCSibPortType; } set { Config.TCSibPortType = value; } }
        public PortSibRTDInfo SibRTDPort { get { return Config.RTDSibPortType; } set { Config.RTDSibPortType = value; } }
        public SensorType SibPort { get { return Config.SibPort; } set { Config.SibPort = value; } }
        public StabilitySetupInfo StabilitySetup { get { return Config.Stability; } set { Config.Stability = value; } }
        public bool UseExternalReferenceSensor { get { return Config.UseExternalReferenceSensor; } set { Config.UseExternalReferenceSensor = value; } }
        public bool EnableSetFollowsXREF { get { return Config.EnableSetFollowsXREF; } set { Config.EnableSetFollowsXREF = value; } }
        public bool EnableSetFollowsXDIFF { get { return Config.EnableSetFollowsXDIFF; } set { Config.EnableSetFollowsXDIFF = value; } }

        public PortRibXREFInfo RibXREFPort
        {
            get { return Config.RefenceSensorSetup ?? new PortRibXREFInfo(); }
            set
            {
                Config.RefenceSensorSetup = value;
                CalibratorEngine.Raise(RibXREFPortChanged);
            }
        }

        public PortRibXDIFFInfo RibXDIFFPort
        {
            get { return m_RibXDIFFPort; }
            set
            {
                m_RibXDIFFPort = value;
                CalibratorEngine.Raise(RibXDIFFPortChanged);
            }
        }

        public InputAdjustmentInfo SibVoltagePortAdjustment { get; set; }
        public InputAdjustmentInfo SibCurrentPortAdjustment { get; set; }
        public InputAdjustmentInfo SibTCPortAdjustment { get; set; }
        public InputAdjustmentInfo SibCJCPortAdjustment { get; set; }
        public InputAdjustmentInfo SibRTD400PortAdjustment { get; set; }
        public InputAdjustmentInfo SibRTD4000PortAdjustment { get; set; }
        public InputAdjustmentInfo RibXRefPortAdjustment { get; set; }
        public InputAdjustmentInfo RibXDiffPortAdjustment { get; set; }
        public PortCbIREFInfo CbIREFPort { get; set; }
        public PortCbTC1Info CbTC1Port { get; set; }
        public PortCbTC2Info CbTC2Port { get; set; }
        public MinMaxTemperatureInfo UserMinMaxSetTemperature { get; set; }

        public MinMaxTemperatureInfo FactoryMinMaxSetTemperature
        {
            get { return m_Engine.Calibrator.FactoryMinMaxSetTemperature; }
        }

        public Sensor[] SUTSensorList
        {
            get
            {
                return new[]
                {
                    new Sensor { ID = "PT100", Name = "Pt100", Type = SensorType.RTD },
                    new Sensor { ID = "K", Name = "Thermocouple K", Type = SensorType.TC },
                    new Sensor { ID = "N", Name = "Thermocouple N", Type = SensorType.TC },
                    new Sensor { ID = "V", Name = "Voltage", Type = SensorType.Voltage },
                    new Sensor { ID = "MA", Name = "Current", Type = SensorType.Ampere }
                };
            }
        }

        public string SensorUnderTest { get; set; }
        public bool SensorVisible { get; set; }

        public void StartServiceDataCollection(ServiceCollectionTypes[] types)
        {
            ActiveServiceCollections.AddRange(types.Except(ActiveServiceCollections).ToArray());
        }

        public void StopServiceDataCollection(ServiceCollectionTypes[] types)
        {
            ActiveServiceCollections.RemoveAll(types.Contains);
        }
        #endregion

        #region Readings
        private static double CvD(double r0, double a, double b, double c, double celsius)
        {
            var r = r0 * (1 + a * celsius + b * celsius * celsius);
            return celsius < 0 ? r + r0 * c * (celsius - 100) * celsius * celsius * celsius : r;
        }

        /// <summary>
        /// Resistance of a standard Pt100 at the given temperature.
        /// </summary>
        private static double Pt100(double celsius)
        {
            return CvD(100, 3.9083e-3, -5.775e-7, -4.183e-12, celsius);
        }

        private static Measurement Reading(InputType type, double input, Temperature temperature)
        {
            return new Measurement { InputType = type, InputValue = input, TemperatureValue = temperature };
        }

        private Measurement InternalRtd(Temperature t)
        {
            var c = CbIREFPort.Coefficients;
            return Reading(InputType.INT_RTD, CvD(c.R0, c.A, c.B, c.C, t.Celsius), t);
        }

        private Measurement Thermocouple(InputType type, Temperature t)
        {
            return Reading(type, (t.Celsius - ColdJunction.Celsius) * SeebeckVoltPerKelvin, t);
        }

        private Temperature ColdJunction
        {
            get { return Temperature.FromKelvin(Ambient.Kelvin + m_Engine.Calibrator.CJAdjustmentCoefficient); }
        }

        private static double Linear(LinearSensorConversion c, Temperature t)
        {
            return c.LowInput + (t.Kelvin - c.LowTemp.Kelvin) / (c.HighTemp.Kelvin - c.LowTemp.Kelvin) * (c.HighInput - c.LowInput);
        }

        private Measurement Reference(Temperature t)
        {
            var teds = RibXREFPort.Teds;
            var rtd = teds == null ? null : teds.Sensor as SensorTemplateRtd;
            var cvd = rtd == null ? null : rtd.Coef as SensorTemplateRtd.RtdCoefCvD;
            return Reading(InputType.REF_RTD, cvd == null || cvd.R0 == 0 ? Pt100(t.Celsius) : CvD(cvd.R0, cvd.A, cvd.B, cvd.C, t.Celsius), t);
        }

        private Measurement SensorInput(Temperature t)
        {
            switch (SibPort)
            {
                case SensorType.Voltage:
                    return Reading(InputType.DUT_U, Linear(SibVoltagePort.Conversion, t), t);
                case SensorType.Ampere:
                    return Reading(InputType.DUT_I, Linear(SibCurrentPort.Conversion, t), t);
                case SensorType.RTD:
                    return Reading(InputType.DUT_RTD_400, Pt100(t.Celsius), t);
                case SensorType.TC:
                    return Thermocouple(InputType.DUT_TC, t);
                default:
                    return Reading(InputType.DUMMY, double.NaN, Temperature.NaN);
            }
        }

        private StabilityMeasurementInfo Stability(TemperatureSpan tolerance, double requiredSeconds)
        {
            return new StabilityMeasurementInfo
            {
                Tolerance = tolerance,
                RequiredSeconds = (int)requiredSeconds,
                Seconds = Math.Min((DateTime.Now - m_SetTime).TotalSeconds, requiredSeconds)
            };
        }

        public LogicalSensorsInfo LiveSensors
        {
            get
            {
                var t = m_SetTemperature;
                var stability = StabilitySetup;
                return new LogicalSensorsInfo
                {
                    READData = new LogicalSensorStatus { Name = "READ", ConvertToTemperature = true, Input = InternalRtd(t),
                        Stability = Stability(stability.IREFStabilityTolerance, stability.IREFStabilityTime), NumberOfDecimals = NumberOfReadDecimals },
                    TRUEData = new LogicalSensorStatus { Name = "TRUE", ConvertToTemperature = XRefConvertToTemperature, Input = Reference(t),
                        Stability = Stability(stability.XREFStabilityTolerance, stability.XREFStabilityTime), NumberOfDecimals = NumberOfTrueDecimals, SetFollows = EnableSetFollowsXREF },
                    SENSORData = new LogicalSensorStatus { Name = SensorUnderTest, ConvertToTemperature = SensorConvertToTemperature, Input = SensorInput(t),
                        Stability = Stability(stability.SENSORStabilityTolerance, stability.SENSORStabilityTime), NumberOfDecimals = NumberOfSensorDecimals },
                    XDIFFData = new LogicalSensorStatus { Name = "XDIFF", ConvertToTemperature = true, Input = Thermocouple(InputType.REF_TC, t),
                        Stability = Stability(stability.XREFStabilityTolerance, stability.XREFStabilityTime), NumberOfDecimals = NumberOfTrueDecimals, SetFollows = EnableSetFollowsXDIFF },
                    SwitchData = new SensorSwitchStatusInfo { IsClosed = t > Ambient },
                    NumberOfSetDecimals = NumberOfSetDecimals,
                    TemperatureUnit = Config.TemperatureUnit
                };
            }
        }

        public SensorTC1StatusInfo SensorTC1Status { get { return new SensorTC1StatusInfo { Input = Thermocouple(InputType.INT_TC1, m_SetTemperature) }; } }
        public SensorTC2StatusInfo SensorTC2Status { get { return new SensorTC2StatusInfo { Input = Thermocouple(InputType.INT_TC2, m_SetTemperature) }; } }
        public SensorCBStatusInfo SensorCBStatus { get { return new SensorCBStatusInfo { Input = InternalRtd(m_SetTemperature) }; } }

        public SensorCJAmbientStatusInfo SensorCJAmbientStatus
        {
            get
            {
                var cj = ColdJunction;
                return new SensorCJAmbientStatusInfo { Input = Reading(InputType.INT_CJ, Pt100(cj.Celsius), cj) };
            }
        }

        /// <summary>
        /// Heating power in percent needed to hold the set-point against the surroundings.
        /// </summary>
        private double Power
        {
            get
            {
                var span = FactoryMinMaxSetTemperature.MaxTemperature.Kelvin - Ambient.Kelvin;
                return Math.Max(-100, Math.Min(100, (m_SetTemperature.Kelvin - Ambient.Kelvin) / span * 100));
            }
        }

        private RegulatorRawInfo Regulator(Measurement m)
        {
            return new RegulatorRawInfo
            {
                SetTemperature = m_SetTemperature.Celsius, ReadTemperature = m.TemperatureValue.Celsius, Error = m_SetTemperature.Celsius - m.TemperatureValue.Celsius,
                U1 = 230 * Math.Abs(Power) / 100, U2 = 0, I1 = 2 * Math.Abs(Power) / 100, I2 = 0, Output = Power
            };
        }

        public RegulatorRawDataInfo RegulatorRawData
        {
            get
            {
                var t = m_SetTemperature;
                return new RegulatorRawDataInfo
                {
                    READ = Regulator(InternalRtd(t)), TC1 = Regulator(SensorTC1Status.Input), TC2 = Regulator(SensorTC2Status.Input),
                    FPCS = Regulator(InternalRtd(t)), SFT = Regulator(Reference(t)), SFD = Regulator(Thermocouple(InputType.REF_TC, t))
                };
            }
        }

        private static ADConverterInfo Converter(Measurement m)
        {
            return new ADConverterInfo { Value = m, ConverterOn = (long)Math.Round(m.InputValue * 1e5), ConverterOff = 0 };
        }

        public CBADConverterInfo CBADConverter
        {
            get
            {
                var t = m_SetTemperature;
                return new CBADConverterInfo
                {
                    RTD = Converter(InternalRtd(t)), REF1 = Converter(Reading(InputType.INT_RTD, CbIREFPort.Coefficients.R0, t)),
                    TC1 = Converter(SensorTC1Status.Input), TC2 = Converter(SensorTC2Status.Input), CB = Converter(SensorCJAmbientStatus.Input)
                };
            }
        }

        public SIBADConverterInfo SIBADConverter
        {
            get
            {
                var t = m_SetTemperature;
                return new SIBADConverterInfo
                {
                    RTD = Converter(Reading(InputType.DUT_RTD_400, Pt100(t.Celsius), t)),
                    TC = Converter(Thermocouple(InputType.DUT_TC, t)),
                    Volt = Converter(Reading(InputType.DUT_U, Linear(SibVoltagePort.Conversion, t), t)),
                    Current = Converter(Reading(InputType.DUT_I, Linear(SibCurrentPort.Conversion, t), t)),
                    CJAmbient = Converter(SensorCJAmbientStatus.Input),
                    CJAmbientCompensation = SensorCJAmbientStatus.Input
                };
            }
        }

        public RIBADConverterInfo RIBADConverter
        {
            get
            {
                var t = m_SetTemperature;
                return new RIBADConverterInfo
                {
                    XREF = Converter(Reference(t)), XREF_REF1 = Converter(Reading(InputType.REF_RTD, 100, t)), XREF_REF2 = Converter(Reading(InputType.REF_RTD, 400, t)),
                    XDIFF = Converter(Thermocouple(InputType.REF_TC, t)), XDIFF_REF1 = Converter(Reading(InputType.REF_TC, 0, t))
                };
            }
        }

        public TriacInfo Triac
        {
            get
            {
                var on = Power / 100;
                var values = new TriacValues { TOff = 1 - Math.Abs(on), TOff_Ton = Math.Abs(on), TDelta = 0, CF = 1, TriacOut1 = on > 0, TriacOut2 = on < 0 };
                return new TriacInfo { Primary = values, Slave1 = values, Slave2 = values };
            }
        }

        public TemperatureControlInfo TemperatureControl
        {
            get
            {
                var values = new ControlValues { SETTemperature = m_SetTemperature.Kelvin, READTemperature = m_SetTemperature.Kelvin, Power = Power, HeatCool1 = Power > 0, HeatCool2 = Power < 0 };
                return new TemperatureControlInfo { Primary = values, Slave1 = values, Slave2 = values, PowerFpsc = Math.Max(0, -Power), FanPower = Math.Abs(Power), FanLevel = (int)Math.Abs(Power) / 34 };
            }
        }
        #endregion
    }
}
