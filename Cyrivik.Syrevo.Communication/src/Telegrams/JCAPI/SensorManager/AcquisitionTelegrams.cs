using System.Runtime.InteropServices;
using Cyrivik.Syrevo.Communication.JCDAO;

namespace Cyrivik.Syrevo.Communication.Telegrams.JCAPI.SensorManager
{
    /// <summary>
    /// Defines the active sensor set, in particular in case of an optional sensor removal
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class LiveSensors : TelegramValue<LogicalSensorsInfo>
    {
    }

    /// <summary>
    /// Defines the number of decimal digits in the set temperature. This property should not be directly handled from the JCAPI, internaly this value
    /// need to be calculated in relation to sensor resolution and type.
    /// However, for the calculation of the SupportedTemperatureReport, this telegram should return the maximum possible range for the resolution of the current
    /// temperature units selected for the calibrator.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class NumberOfSetDecimals : TelegramValue<int>
    {

    }

    /// <summary>
    /// Number of decimal digits in read temperatures, given as an int.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class NumberOfReadDecimals : TelegramValue<int>
    {

    }

    /// <summary>
    /// Number of decimal digits carried as an int, kept separate from the set, read and sensor
    /// decimal counts.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class NumberOfTrueDecimals : TelegramValue<int>
    {

    }

    /// <summary>
    /// Number of decimal digits for sensor values, given as an int.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class NumberOfSensorDecimals : TelegramValue<int>
    {
    }
    /// <summary>
    /// Flag that selects whether sensor values are converted to temperature.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SensorConvertToTemperature : TelegramValue<bool>
    {
    }
    /// <summary>
    /// Same conversion flag, for the XRef reading.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class XRefConvertToTemperature : TelegramValue<bool>
    {
    }

    /// <summary>
    /// Gets or sets the current temperature set that is being read from the sensors under test
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SETTemperature : TelegramValue<Temperature>
    {
    }

    // On the first time we get the adjustments we receive the data only with the coefficents
    // next times we will receive the data with the coefficents and sensor resistances
    [ClassInterface(ClassInterfaceType.None)]
    public class SibVoltagePortAdjustment : TelegramValue<InputAdjustmentInfo>
    {

    }
    /// <summary>
    /// Adjustment for the SIB current port; like the voltage port, it shares InputAdjustmentInfo
    /// with all the port adjustments.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SibCurrentPortAdjustment : TelegramValue<InputAdjustmentInfo>
    {

    }
    /// <summary>
    /// Adjustment for the SIB thermocouple port.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SibTCPortAdjustment : TelegramValue<InputAdjustmentInfo>
    {

    }
    /// <summary>
    /// Adjustment for the SIB cold-junction port.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SibCJCPortAdjustment : TelegramValue<InputAdjustmentInfo>
    {

    }
    /// <summary>
    /// Adjustment for the SIB RTD400 port; it is separate from RTD4000, so each has its own
    /// coefficients.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SibRTD400PortAdjustment : TelegramValue<InputAdjustmentInfo>
    {

    }
    /// <summary>
    /// Adjustment for the SIB RTD4000 port.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SibRTD4000PortAdjustment : TelegramValue<InputAdjustmentInfo>
    {

    }
    /// <summary>
    /// Adjustment for the RIB XRef port; unlike XDiff, it is not restricted.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class RibXRefPortAdjustment : TelegramValue<InputAdjustmentInfo>
    {

    }
    /// <summary>
    /// Restricted: TelegramRestricted(true) marks this telegram as PTC or VRS only.
    /// </summary>
    [TelegramRestricted(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class RibXDiffPortAdjustment : TelegramValue<InputAdjustmentInfo>
    {

    }

    ////////////////////////////////////////////////////////
    //
    // If measurement is not possible on any port, it sets the
    // returned value to null. In any case IsValid property is set to false
    //
    ////////////////////////////////////////////////////////

    [ClassInterface(ClassInterfaceType.None)]
    public class SibVoltagePort : TelegramValue<PortSibVoltageInfo>
    {

    }
    /// <summary>
    /// Measurement from the SIB current port; a null value follows the rule above.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SibCurrentPort : TelegramValue<PortSibCurrentInfo>
    {

    }
    /// <summary>
    /// Measurement from the SIB thermocouple port.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SibTCPort : TelegramValue<PortSibTCInfo>
    {

    }
    /// <summary>
    /// Measurement from the SIB RTD port; one telegram covers both RTD ranges.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SibRTDPort : TelegramValue<PortSibRTDInfo>
    {

    }
    /// <summary>
    /// Measurement from the RIB XREF port.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class RibXREFPort : TelegramValue<PortRibXREFInfo>
    {

    }
    /// <summary>
    /// Notification with no payload that the XREF port reading changed; the value must be read with
    /// RibXREFPort.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class RibXREFPortChanged : Telegram
    {

    }
    /// <summary>
    /// Restricted like the other XDIFF telegrams; the order of the attributes has no effect.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TelegramRestricted(true)]
    public class RibXDIFFPort : TelegramValue<PortRibXDIFFInfo>
    {

    }
    /// <summary>
    /// Restricted change notification with no payload, pairing with RibXDIFFPort.
    /// </summary>
    [TelegramRestricted(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class RibXDIFFPortChanged : Telegram
    {

    }
    /// <summary>
    /// Measurement from the CB IREF port.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class CbIREFPort : TelegramValue<PortCbIREFInfo>
    {

    }
    /// <summary>
    /// Measurement from the CB TC1 port.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class CbTC1Port : TelegramValue<PortCbTC1Info>
    {

    }
    /// <summary>
    /// Measurement from the CB TC2 port.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class CbTC2Port : TelegramValue<PortCbTC2Info>
    {

    }

    #region Stability parameters (set/get)

    /// <summary>
    /// Defines which sensor will be user to stabilise SET; either the External Reference Sensor 
    /// connected to the CB board or the sum of the most accurate RTD sensors in SIB Board(s)
    /// Note: External Reference Sensor can only stabilize temperature. The current setting will always stabilize on SIB RTD sensors.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class UseExternalReferenceSensor : TelegramValue<bool>
    {
    }

    /// <summary>
    /// Determines if the SET follows the temperature of the Reference Sensor 
    /// (CB, XREF)
    /// Note: It is not possible to set that to True value in case of percentage mode
    /// of External Stabilization Sensor
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class EnableSetFollowsXREF : TelegramValue<bool>
    {
    }

    /// <summary>
    /// Restricted XDIFF counterpart of EnableSetFollowsXREF.
    /// </summary>
    [TelegramRestricted(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class EnableSetFollowsXDIFF : TelegramValue<bool>
    {
    }

    /// <summary>
    /// Carries the stability parameters as one StabilitySetupInfo value.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class StabilitySetup : TelegramValue<StabilitySetupInfo>
    {
    }
    #endregion

    #region Sensor related telegrams

    /// <summary>
    /// Status of the TC1 sensor; TC2, CB and CJ ambient each have their own info type.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SensorTC1Status : TelegramValue<SensorTC1StatusInfo>
    {
    }

    /// <summary>
    /// Status of the TC2 sensor.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SensorTC2Status : TelegramValue<SensorTC2StatusInfo>
    {
    }

    /// <summary>
    /// Status of the CB sensor.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SensorCBStatus : TelegramValue<SensorCBStatusInfo>
    {
    }

    /// <summary>
    /// Status of the cold-junction ambient sensor.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SensorCJAmbientStatus : TelegramValue<SensorCJAmbientStatusInfo>
    {
    }

    /// <summary>
    /// Raw regulator data as one RegulatorRawDataInfo value.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class RegulatorRawData : TelegramValue<RegulatorRawDataInfo>
    {
    }

    /// <summary>
    /// A/D converter data for the CB board; the SIB and RIB boards each have their own telegram and
    /// type.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class CBADConverter : TelegramValue<CBADConverterInfo>
    {
    }

    /// <summary>
    /// A/D converter data for the SIB board.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SIBADConverter : TelegramValue<SIBADConverterInfo>
    {

    }

    /// <summary>
    /// A/D converter data for the RIB board.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class RIBADConverter : TelegramValue<RIBADConverterInfo>
    {

    }

    #endregion

    #region Minimum and Maximum signals

    /// <summary>
    /// User-defined limits of the set temperature; they share MinMaxTemperatureInfo with the
    /// factory limits.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class UserMinMaxSetTemperature : TelegramValue<MinMaxTemperatureInfo>
    {

    }

    /// <summary>
    /// Factory limits of the set temperature, in the same shape as the user limits.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class FactoryMinMaxSetTemperature : TelegramValue<MinMaxTemperatureInfo>
    {

    }

    /// <summary>
    /// Notification with no payload; the new value is read with SETTemperature.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SETTemperatureChanged : Telegram
    {

    }
    #endregion

    /// <summary>
    /// It configures the expected sensors in the SUT
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SUTSensorList : TelegramValue<Sensor[]>
    {

    }

    /// <summary>
    /// Carries the triac data as one TriacInfo value.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class Triac : TelegramValue<TriacInfo>
    {
    }

    /// <summary>
    /// Carries the temperature control data as one TemperatureControlInfo value.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class TemperatureControl : TelegramValue<TemperatureControlInfo>
    {
    }

    /// <summary>
    /// Visibility flag carried as a bool.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SensorVisible : TelegramValue<bool>
    {
    }

    /// <summary>
    /// Identifies the sensor under test as a string; the string can be null or empty.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SensorUnderTest : TelegramValue<string>
    {
    }
    /// <summary>
    /// Carries the sensor type for the SIB port.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SibPort : TelegramValue<SensorType>
    {
    }

    /// <summary>
    /// Takes an array of collection types, so several kinds of data can start in one telegram.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class StartServiceDataCollection : TelegramValue<ServiceCollectionTypes[]>
    {

    }

    /// <summary>
    /// Stops the listed collection types, in the same array shape as StartServiceDataCollection.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class StopServiceDataCollection : TelegramValue<ServiceCollectionTypes[]>
    {

    }


}
