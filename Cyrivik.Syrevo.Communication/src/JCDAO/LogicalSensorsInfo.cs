using System;
using System.Linq;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    /// <summary>
    /// Snapshot of the four logical sensor channels and the switch state, sharing one temperature
    /// unit and one set-decimal count.
    /// </summary>
    [Serializable]
    public class LogicalSensorsInfo
    {
        public LogicalSensorStatus READData { get; set; }
        public LogicalSensorStatus TRUEData { get; set; }
        public LogicalSensorStatus SENSORData { get; set; }
        public LogicalSensorStatus XDIFFData { get; set; }
        public SensorSwitchStatusInfo SwitchData { get; set; }
        public int NumberOfSetDecimals { get; set; }
        public TemperatureUnitType TemperatureUnit { get; set; }
    }

    /// <summary>
    /// Contain the status for a single sensor input
    /// </summary>
    public class LogicalSensorStatus
    {
        /// <summary>
        /// Description for the sensor
        /// </summary>
        public string Name;
        /// <summary>
        /// Flag if sensor is enabled for display/convert to temp from the input
        /// </summary>
        public bool ConvertToTemperature { get; set; }
        /// <summary>
        /// Input measurement status
        /// </summary>
        public Measurement Input { get; set; }
        /// <summary>
        /// Stability status for the input measurement
        /// </summary>
        public StabilityMeasurementInfo Stability { get; set; }
        /// <summary>
        /// Number of decimals the must be shown
        /// </summary>
        public int NumberOfDecimals { get; set; }
        /// <summary>
        /// Each channel carries its own decimal count, separate from NumberOfSetDecimals above.
        /// </summary>
        public bool SetFollows { get; set; }
    }

    /// <summary>
    /// Dataobject for a measurment, containing both Temperature and reading input values
    /// </summary>
    [Serializable]
    public class Measurement
    {
        /// <summary>
        /// InputType is written as an XML attribute, while both values are nested elements.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public InputType InputType { get; set; }
        public JCDouble InputValue { get; set; }
        public Temperature TemperatureValue { get; set; }
    }
}
