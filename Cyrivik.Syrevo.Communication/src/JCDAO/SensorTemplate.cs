/*
 * Abstract base for a sensor description holding physical and electrical ranges, a mapping method,
 * a response time and calibration data. Its thermocouple and RTD subclasses fix the signal type
 * and mapping method in their constructors and add their own coefficients.
 */
using System;
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read SensorTemplateTc and SensorTemplateRtd
    /// instances wherever a SensorTemplate-typed member appears, such as Teds.Sensor.
    /// </summary>
    [XmlInclude(typeof(SensorTemplateTc))]
    [XmlInclude(typeof(SensorTemplateRtd))]
    public abstract class SensorTemplate
    {
        public double MaxPhysVal { get; set; }

        public double MinPhysVal { get; set; }

        public ElecSigTypeEnum ElecSigType { get; set; }

        public double MinElecVal { get; set; }
  
        public double MaxElecVal { get; set; }

        public MapMethEnum MapMeth { get; set; }

        public double RespTime { get; set; }

        public DateTime CalDate { get; set; }

        public string CalInitials { get; set; }

        public int CalPeriod { get; set; }

        public Int32 MeasID { get; set; }

        /// <summary>
        /// RespTime is left out here. Both subclasses print it in their own ToString, which
        /// replaces this one without calling it.
        /// </summary>
        public override string ToString()
        {
            return "[MaxPhysVal:" + MaxPhysVal
                   + ", MinPhysVal:" + MinPhysVal
                   + ", ElecSigType:" + ElecSigType
                   + ", MinElecVal:" + MinElecVal
                   + ", MaxElecVal:" + MaxElecVal
                   + ", MapMeth:" + MapMeth
                   + ", CalDate:" + CalDate
                   + ", CalInitials:" + CalInitials
                   + ", CalPeriod:" + CalPeriod
                   + ", MeasID:" + MeasID
                   + "]";
        }

        #region Enums
        /// <summary>
        /// Explicit numeric values fix the integer each name casts to, independent of member order.
        /// </summary>
        public enum ElecSigTypeEnum
        {
            VoltageSensor = 0,
            CurrentSensor = 1,
            ResistanceSensor = 2,
            BridgeSensor = 3,
            LVDTSensor = 4,
            PotentiometricVoltageDividerSensor = 5,
            PulseSensor = 6,
            VoltageActuator = 7,
            CurrentActuator = 8,
            PulseActuator = 9
        }

        public enum MapMethEnum
        {
            Linear = 0,
            Inverse_m_xb = 1,
            Inverse_bm_x = 2,
            Inverse_x_bm = 3,
            Thermocouple = 4,
            Thermistor = 5,
            RTD = 6,
            Bridge = 7,
        }
        #endregion
    }
}
