/*
 * Defines the enumerations that the communication code shares. These cover sensor, input and
 * reference types, temperature units, calibrator and test states, test commands, model and variant
 * codes, storage-test results, service settings, system events, sounds and a CBStatus. Members
 * without an explicit value take their position counted from 0, so inserting one renumbers every
 * later member.
 */
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public enum SensorType {None, Voltage, Ampere, RTD, TC}
    public enum InputChannelType { Main, Aux}
    public enum TemperatureUnitType { Kelvin, Celsius, Fahrenheit}
    public enum RemoteModeType {Local, Remote}
    public enum CalibratorRemoteStateType { LocalConnected, RemoteConnected }
    public enum CalibratorStateType { Idle, Calibration, AutoStep, SwitchTest }
    public enum CalibrationTestCmd { Start, Stop, Next, Prev, Pause, Save, Stabil, Discard, HeatSourceOk, ReferenceInput, SensorInput, 
        ClearCalibrationResults, ClearAutoStepResults, ClearSwitchTestResults }
    public enum CalibrationHeatSource {Manual, Calibrator}
    public enum SyrevoState { Ok, Warning, Error }
    public enum CalibrationTestType { Calibration, AutoStep, SwitchTest }
    public enum SutSensorType { CalibratorInput, SwitchInput, ManualReading, ManualDevice }

    public enum RefSensorType {Internal, External, ExternalManual}
    public enum CalibrationTestState
    {
        NotRunning, Starting, Running, Completed,
        RefInputRequired, SutInputRequired, ManualHeatSource, InternalHeatSource, Stopped
    }
    public enum ModelType {
        /// <summary>
        /// Each model code is a base of 4000 or 5000 plus an offset counted from 21. For example,
        /// RTC_159 is 4021, RTC_700 is 4027, PTC_155 is 5021 and PTC_425 is 5025.
        /// </summary>
        RTC_159 = 4000 + 21, RTC_158 = 4000 + 22, RTC_156 = 4000 + 23, RTC_157 = 4000 + 24, RTC_250 = 4000 + 25, RTC_600 = 4000 + 26, RTC_700 = 4000 + 27, 
        PTC_155 = 5000 + 21, PTC_350 = 5000 + 22, PTC_660 = 5000 + 23, PTC_125 = 5000 + 24, PTC_425 = 5000 + 25}
    /// <summary>
    /// Declaration order is not value order. By value the members run A 0, B 100, D 200, C 300,
    /// which is the order Enum.GetValues returns.
    /// </summary>
    public enum ModelVariantType { A = 0, D = 200, C = 300, B = 100 }
    public enum MainsFrequencyType { Any, Only50Hz, Only60Hz }
    public enum HardwareTestStorageType { NandFlash, USB, MemoryCard }
    public enum HardwareTestStorageResult { UnknownError, NotFound, NotReadAble, NotWriteAble, OK }
    public enum ServiceUnitTypes {Percent, MilliSeconds}
    public enum ServiceCollectionTypes {CBADConverter, Triac, TemperatureControl, TriacOut, Heat}
    public enum SystemEvent
    {
        /// <summary>
        /// These implicit values run from CBTempLow 0 to CBStirlingUnitTempTooHigh 16.
        /// </summary>
        CBTempLow, CBTempHight, CBSetHight, CBSlaveTempDiff, CBIntMeasureCirc, CBIntRefSensor,
        CBLowerZoneSensor, CBTopZoneSensor, CBHeater1, CBHeater2, CBHeater3, CBHeater4, 
        CBHeaterControlError, CBTemperatureProtection, 
        CBTemperatureProtectionStirling, CBStirlingUnitError, CBStirlingUnitTempTooHigh,
        /// <summary>
        /// The explicit 100 restarts counting, so SIBNotCalibrated is 101 and CBSimulatorStartet is
        /// 112.
        /// </summary>
        SIBEnabled = 100, SIBNotCalibrated, RIBEnabled, RIBNotCalibrated, HeatSourceCalibrationExpired, 
        SIBCalibrationExpired, RIBCalibrationExpired, ExtRefCalibrationExpired, DLCCalibrationExpired, HeatSourceNotCalibrated,
        TCSensorError, XREFSensorError,
        /// <summary>
        /// Undefined is fixed at 1000, above the 112 that the count reaches.
        /// </summary>
        CBSimulatorStartet, Undefined = 1000
    }
    public enum InputType { DUMMY, DUT_RTD_400, DUT_RTD_4000, DUT_RTD_MC, DUT_CJC, DUT_TC, DUT_U, DUT_I, REF_RTD, REF_TC, INT_RTD, INT_TC1, INT_TC2, INT_CJ }
    public enum SoundType { Test, Welcome, Ok, Fault, Stable, StillStable, Warning, Error}
    public enum CBStatus {  Ready, HexParsing, Writing, Verify }
 
}
