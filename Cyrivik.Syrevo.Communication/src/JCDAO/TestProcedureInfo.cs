/*
 * Describes a calibration procedure: the ordered set-temperature steps, each with a slope and a
 * heat source, plus hold, cooling, stability and slope options. Its boolean and integer settings
 * are serialized as XML attributes.
 */
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class TestProcedureInfo
    {
        public CalibratorStepInfo[] StepList { get; set; }
        [XmlAttribute]
        public bool TwoWay { get; set; }
        [XmlAttribute]
        public int HoldTime { get; set; }
        [XmlAttribute]
        public bool KeepLast { get; set; }
        public Temperature CoolingTemperature { get; set; }
        [XmlAttribute]
        public bool UseSetFollowsTrue { get; set; }
        [XmlAttribute]
        public bool UseDLCCorrection { get; set; }
        [XmlAttribute]
        public bool UseSlope{ get; set; }

        public StabilitySetupInfo Stability { get; set; }
        public TemperatureSpan SlopeRate { get; set; }
    }

    public class CalibratorStepInfo
    {
        public Temperature SetTemperature { get; set; }
        public JCDouble Slope { get; set; }
        [XmlAttribute]
        public CalibrationHeatSource HeatSource { get; set; }
    }
}
