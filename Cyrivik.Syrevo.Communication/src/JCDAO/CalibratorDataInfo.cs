/*
 * Plain data holders for a calibrator: service readings, device identity and capabilities, run
 * state, control-board error events, and firmware and hardware revisions. Service readings cover
 * A/D converter values and temperature-control and triac values for a primary and two slave
 * channels. CalibratorDeviceInfo is the only type with logic. It derives the model, its variant, a
 * display name and which boards and features are enabled from the numeric ModelId, and it joins
 * its fields into one bracketed string in ToString.
 */
using System;
using Cyrivik.Syrevo.App.Engine.Managers;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class ServiceDataInfo
    {
        /// <summary>
        /// Creates the temperature-control and triac groups with fresh value objects for Primary,
        /// Slave1 and Slave2, so those are non-null on a new instance. CBADC is left null.
        /// </summary>
        public ServiceDataInfo()
        {
            TemperatureControl = new TemperatureControlInfo
                                 {
                                     Primary = new ControlValues(),
                                     Slave1 = new ControlValues(),
                                     Slave2 = new ControlValues()
                                 };
            Triac = new TriacInfo
                    {
                        Primary = new TriacValues(),
                        Slave1 = new TriacValues(),
                        Slave2 = new TriacValues()
                    };
        }

        public CBADConverterInfo CBADC { get; set; }
        public TemperatureControlInfo TemperatureControl { get; set; }
        public TriacInfo Triac { get; set; }
    }

    public class CBADConverterInfo
    {
        public ADConverterInfo RTD { get; set; }
        public ADConverterInfo REF1 { get; set; }
        public ADConverterInfo TC1 { get; set; }
        public ADConverterInfo TC2 { get; set; }
        public ADConverterInfo CB { get; set; }
    }

    public class SIBADConverterInfo
    {
        public ADConverterInfo RTD { get; set; }
        public ADConverterInfo REF1 { get; set; }
        public ADConverterInfo REF2 { get; set; }
        public ADConverterInfo TC { get; set; }
        public ADConverterInfo TC_REF { get; set; }
        public ADConverterInfo Volt { get; set; }
        public ADConverterInfo Volt_REF { get; set; }
        public ADConverterInfo Current { get; set; }
        public ADConverterInfo Current_REF { get; set; }
        public ADConverterInfo CJAmbient { get; set; }
        public ADConverterInfo CJAmbient_REF { get; set; }
        public Measurement CJAmbientCompensation { get; set; }
    }

    public class RIBADConverterInfo
    {
        public ADConverterInfo XREF { get; set; }
        public ADConverterInfo XREF_REF1 { get; set; }
        public ADConverterInfo XREF_REF2 { get; set; }
        public ADConverterInfo XDIFF { get; set; }
        public ADConverterInfo XDIFF_REF1 { get; set; }
    }

    /// <summary>
    /// One converter channel: a measured value plus two 64-bit values, ConverterOn and
    /// ConverterOff.
    /// </summary>
    public class ADConverterInfo
    {
        public Measurement Value { get; set; }
        public Int64 ConverterOn { get; set; }
        public Int64 ConverterOff { get; set; }
    }

    public class SensorTC1StatusInfo
    {
        public Measurement Input { get; set; }
    }

    public class SensorTC2StatusInfo
    {
        public Measurement Input { get; set; }
    }

    public class SensorCBStatusInfo
    {
        public Measurement Input { get; set; }
    }

    public class SensorCJAmbientStatusInfo
    {
        public Measurement Input { get; set; }
    }

    public class CalibratorDeviceInfo
    {
        /// <summary>
        /// Backing field for FactoryMinMaxSetTemperature; the property reads and writes it with no
        /// checks.
        /// </summary>
        private MinMaxTemperatureInfo m_FactoryMinMaxSetTemperature;

        #region Serial
        public string Serial { get; set; }
        #endregion

        #region Versions
        public Int32 ProtocolVersion { get; set; }
        public Int32 ModelId { get; set; }
        public Int32 CBSWVersion { get; set; }
        public Int32 CBHWVersion { get; set; }
        public Int32 InstrumentType { get; set; }
        #endregion

        #region Has features
        public bool HasSilentMode { get; set; }
        public bool HasFPSC { get; set; }
        public bool HasStirrer { get; set; }
        #endregion

        #region Limits
        public MinMaxTemperatureInfo FactoryMinMaxSetTemperature
        {
            get { return m_FactoryMinMaxSetTemperature; }
            set { m_FactoryMinMaxSetTemperature = value; }
        }
        public MinMaxTemperatureInfo MinMaxSetTemperature { get; set; }
        #endregion

        public MainsFrequencyType MainFreq { get; set; }
        public bool MainFreqAccepted { get; set; }

        #region Model utilities
        
        /// <summary>
        /// Subtracts the variant's hundreds from ModelId. For ModelId 1234, ModelVariant is 200, so
        /// Model is 1234 - 200 = 1034.
        /// </summary>
        public ModelType Model
        {
            get { return (ModelType)(ModelId - (int)ModelVariant); }
        }

        /// <summary>
        /// Takes the hundreds digit of ModelId and scales it back by 100: 1234 / 100 = 12, 12 % 10
        /// = 2, and 2 * 100 = 200. A result with no matching ModelVariantType member is still cast
        /// and kept as its number.
        /// </summary>
        public ModelVariantType ModelVariant
        {
            get { return (ModelVariantType)(ModelId / 100 % 10 * 100); }
        }

        /// <summary>
        /// Each "_" in the model's enum name becomes "-", followed by a space and the variant name.
        /// A Model or variant value with no named member prints as its number.
        /// </summary>
        public string ModelName
        {
            get { return Model.ToString().Replace("_", "-") + " " + ModelVariant; }
        }

        /// <summary>
        /// The reference input board is enabled for variants B and C, and the sensor input board
        /// for B and D. Workorders and the switch test are enabled only for B.
        /// </summary>
        public bool EnableReferenceInputBoard
        {
            get { return ModelVariant == ModelVariantType.B || ModelVariant == ModelVariantType.C; }
        }

        public bool EnableSensorInputBoard
        {
            get { return ModelVariant == ModelVariantType.B || ModelVariant == ModelVariantType.D; }
        }

        public bool EnableWorkorders
        {
            get { return ModelVariant == ModelVariantType.B; }
        }

        public bool EnableSwitchTest
        {
            get { return ModelVariant == ModelVariantType.B; }
        }
        #endregion

        #region Status
        /// <summary>
        /// Status flags set from outside; they do not depend on the variant-derived Enable
        /// properties above.
        /// </summary>
        public bool EnableReferenceInputBoardFailed { get; set; }
        public bool EnableSensorInputBoardFailed { get; set; }
        public bool IsReferenceInputBoardCalibrated { get; set; }
        public bool IsSensorInputBoardCalibrated { get; set; }
        #endregion

        /// <summary>
        /// ModelName is recomputed from ModelId on each call. Both temperature limits go through
        /// Limits, so a null limit prints as empty text.
        /// </summary>
        public override string ToString()
        {
            return "[Serial:" + Serial
                   + ", ModelId:" + ModelId
                   + ", Model:" + ModelName
                   + ", ProtocolVersion:" + ProtocolVersion
                   + ", CBSWVersion:" + CBSWVersion
                   + ", CBHWVersion:" + CBHWVersion
                   + ", InstrumentType:" + InstrumentType
                   + ", HasSilentMode:" + HasSilentMode
                   + ", HasFPSC:" + HasFPSC
                   + ", HasStirrer:" + HasStirrer
                   + ", FactoryMinMaxSetTemperature:" + Limits(FactoryMinMaxSetTemperature)
                   + ", MinMaxSetTemperature:" + Limits(MinMaxSetTemperature)
                   + ", MainFreq:" + MainFreq
                   + "]";
        }

        /// <summary>
        /// Returns "" for null, otherwise "min - max" built from each Temperature's own ToString.
        /// </summary>
        private static string Limits(MinMaxTemperatureInfo limits)
        {
            return limits == null ? "" : limits.MinTemperature + " - " + limits.MaxTemperature;
        }
        
    }

    public class CalibratorStateInfo
    {

        public bool IsSimulated { get; set; }

        public CalibratorStateType CalibratorState { get; set; }

        public CalibratorRemoteStateType CalibratorRemoteState { get; set; }
    }

    public class ControlBoardErrorEventArgs : EventArgs
    {
        public bool On { get; set; }
        public byte Code { get; set; }
    }

    public class FirmwareInfo
    {
        /// <summary>
        /// Version and Description start as empty strings rather than null, and Time keeps
        /// DateTime's default value.
        /// </summary>
        public FirmwareInfo()
        {
            Version = "";
            Description = "";
        }

        public DateTime Time { get; set; }
        public String Version { get; set; }
        public String Description { get; set; }
    }

    public class HWRevisionInfo
    {
        public byte MainBoardRevision { get; set; }
        public byte SensorInputBoardRevision { get; set; }
        public byte ReferenceInputBoardRevision { get; set; }
        /// <summary>
        /// CBRevision is an int, while the three board revisions are single bytes.
        /// </summary>
        public int CBRevision { get; set; }
    }

}
