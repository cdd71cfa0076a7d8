/*
 * Holds a saved calibrator configuration. SettingsInfo pairs a CalibratorConfigData with the time
 * it was saved. CalibratorConfigData gathers display precision, sensor input port setups,
 * stability criteria and calibrator options behind plain get/set properties. It inherits a
 * settings version number from SettingsDataBase. Its constructor fills in the defaults a fresh
 * configuration starts from, so only values that differ need to be set afterwards. Properties the
 * constructor does not touch keep their type defaults.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Xml.Serialization;
using Cyrivik.Syrevo.Communication.JCDAO;

namespace Cyrivik.Syrevo.App.Engine.Managers
{
    public class SettingsInfo
    {
        /// <summary>
        /// Null until assigned, because SettingsInfo has no constructor of its own.
        /// </summary>
        public CalibratorConfigData Settings { get; set; }

        public DateTime SaveTime { get; set; }
    }

    public class SettingsDataBase
    {
        /// <summary>
        /// This is a public field rather than a property, and every new instance starts with 2. Any
        /// caller or serializer that assigns the field replaces that value.
        /// </summary>
        public int SettingsVersion = 2;
    }

    public class CalibratorConfigData : SettingsDataBase, ICalibratorConfig
    {
        /// <summary>
        /// Every display decimal count starts at 2. Every convert-to-temperature flag and
        /// EnableSetFollowsXREF start true. RefenceSensorSetup stays null, and SibPort,
        /// UseExternalReferenceSensor, EnableSetFollowsXDIFF and IsPTC keep their type defaults.
        /// </summary>
        public CalibratorConfigData()
        {
            TRUENumDecimals = 2;
            READNumDecimals = 2;
            SENSORNumDecimals = 2;
            SETNumDecimals = 2;
            // The voltage port conversion pairs input 0 with 0 °C and input 10 with 100 °C.
            VolSibPortType = new PortSibVoltageInfo
                             {
                                 Conversion = new LinearSensorConversion
                                              {
                                                  LowTemp = Temperature.FromCelsius(0),
                                                  HighTemp = Temperature.FromCelsius(100),
                                                  LowInput = 0,
                                                  HighInput = 10
                                              }
                             };
            // The current port conversion pairs input 0.004 with 0 °C and input 0.020 with 100 °C,
            // the same temperature span as the voltage port.
            CurrentSibPortType = new PortSibCurrentInfo
                                 {
                                     Conversion = new LinearSensorConversion
                                                  {
                                                      LowInput = 0.004,
                                                      HighInput = 0.020,
                                                      LowTemp = Temperature.FromCelsius(0),
                                                      HighTemp = Temperature.FromCelsius(100)
                                                  }
                                 };
            // RTD port defaults are a measuring current of 0.00025, four wires and UseTrueOhm
            // enabled.
            RTDSibPortType = new PortSibRTDInfo
                             {
                                 Config = new RTDConfigInfo
                                          {
                                              MeasuringCurrent = 0.00025,
                                              Wires = 4,
                                              UseTrueOhm = true
                                          }
                             };
            // The cold junction starts in Automatic mode, yet ManualTemp is still preset to 23 °C.
            TCSibPortType = new PortSibTCInfo
                            {
                                ColdJunction = new ColdJunctionCompensationInfo
                                               {
                                                   ManualTemp = Temperature.FromCelsius(23),
                                                   Mode =
                                                       ColdJunctionCompensationInfo
                                                       .CompensationMode.Automatic
                                               }
                            };
            // Both stability times default to 600. The tolerances are spans of 0.1 °C for SENSOR
            // and 0.05 °C for XREF. SENSOR stability checking starts disabled, and the extended
            // IREF time is 0.
            Stability = new StabilitySetupInfo
                        {
                            IREFExtendedStabilityTime = 0,
                            SENSORStabilityEnabled = false,
                            SENSORStabilityTolerance = TemperatureSpan.FromCelsius(0.1),
                            SENSORStabilityTime = 600,
                            XREFStabilityTolerance = TemperatureSpan.FromCelsius(0.05),
                            XREFStabilityTime = 600
                        };
            TemperatureUnit = TemperatureUnitType.Celsius;
            TRUEConvertToTemp = true;
            EnableSetFollowsXREF = true;
            READConvertToTemp = true;
            SENSORConvertToTemp = true;
        }

        /// <summary>
        /// The constructor does not set this, so it is null on a fresh instance.
        /// </summary>
        public PortRibXREFInfo RefenceSensorSetup { get; set; }
        public SensorType SibPort { get; set; }
        public PortSibVoltageInfo VolSibPortType { get; set; }
        public PortSibCurrentInfo CurrentSibPortType { get; set; }
        public PortSibRTDInfo RTDSibPortType { get; set; }
        public PortSibTCInfo TCSibPortType { get; set; }
        public StabilitySetupInfo Stability { get; set; }

        //Display
        public int TRUENumDecimals{ get; set; }
        public bool TRUEConvertToTemp{ get; set; }
        public int READNumDecimals{ get; set; }
        public bool READConvertToTemp{ get; set; }
        public int SENSORNumDecimals{ get; set; }
        public bool SENSORConvertToTemp{ get; set; }
        public int SETNumDecimals  { get; set; }

        //Calibrators options
        public bool UseExternalReferenceSensor { get; set; }
        public bool EnableSetFollowsXREF { get; set; }
        public bool EnableSetFollowsXDIFF { get; set; }

        public bool IsPTC { get; set; }
        public TemperatureUnitType TemperatureUnit { get; set; }

    }
}
