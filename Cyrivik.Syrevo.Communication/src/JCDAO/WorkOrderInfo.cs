/*
 * Describes one work order as an XML-serializable tree. It holds the operator-entered identifiers,
 * the scenario and test procedure, descriptions of each instrument involved, and the collected
 * results. Elements marked IsNullable are written by XmlSerializer as xsi:nil elements when null
 * rather than being left out, while simple identifiers are attributes. The constructors start
 * identifier strings as empty rather than null. GenerateStepList expands the procedure's steps
 * into the order they are run, and CalibrationResultStep.CalcPassFail reads the tolerance, unit
 * and decimal settings held here.
 */
using System;
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    /// <summary>
    /// Information about the current Workorder
    /// </summary>
    [Serializable]
    public class WorkOrderInfo
    {
        /// <summary>
        /// Starts with no unique ID assigned and with empty, non-null ID and company strings.
        /// </summary>
        public WorkOrderInfo()
        {
            UniqueID = Guid.Empty;
            ID = "";
            NameOfCompany = "";
        }

        [XmlAttribute]
        public CalibrationTestType TestType { get; set; }
        /// <summary>
        /// Workorder Uniqueid
        /// </summary>
        [XmlAttribute]
        public Guid UniqueID { get; set; }
        /// <summary>
        /// Workorder ID entered by operator
        /// </summary>
        [XmlAttribute]
        public string ID { get; set; }
        /// <summary>
        /// Workorder NameOfCompany entered by operator
        /// </summary>
        [XmlAttribute]
        public string NameOfCompany { get; set; }
        /// <summary>
        /// Notes to be added to Certificate
        /// </summary>
        [XmlElement(IsNullable = true)]
        public string Notes { get; set; }

        /// <summary>
        /// Its PassFailTolerance and PassFailTolerancePercent feed CalcPassFail, which dereferences
        /// this object, so it must be set before results are judged.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public SUTDescription SensorUnderTest { get; set; }

        /// <summary>
        /// Its UnitType selects the unit in which CalcPassFail compares readings and tolerances.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public ScenarioInfo Scenario { get; set; }
        
        [XmlElement(IsNullable = true)]
        public CalibratorDescription Calibrator { get; set; }

        [XmlElement(IsNullable = true)]
        public ManualHeatSourceDescription ManualHeatSource { get; set; }

        [XmlElement(IsNullable = true)]
        public ManualTrueReadInfo ManualTrueRead { get; set; }

        /// <summary>
        /// CalcPassFail uses its NumDecimals, together with SensorInput's, to choose the rounding
        /// precision.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public ReferenceSensorDescription ReferenceSensor { get; set; }

        [XmlElement(IsNullable = true)]
        public SensorInputDescription SensorInput { get; set; }
        /// <summary>
        /// GenerateStepList reads StepList and TwoWay from here and needs this to be non-null.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public TestProcedureInfo ProcedureInfo { get; set; }

        /// <summary>
        /// A public field rather than a property; XmlSerializer still writes it because it is
        /// public.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public CalibrationTestResultList CalibrationResults;

        /// <summary>
        /// The calibration StepList really has two directions up and down when two way is enabled
        /// </summary>
        /// <returns>Stepslist for up and down</returns>
        public CalibratorStepInfo[] GenerateStepList()
        {
            // A one-way procedure gives a copy of StepList in order. A two-way procedure copies
            // the steps upward and then appends the earlier ones in reverse, without repeating the
            // top step. For example, A, B, C becomes A, B, C, B, A, which is 2 * 3 - 1 = 5
            // entries.
            var count = ProcedureInfo.StepList.Length;
            // A two-way procedure needs at least one step, because with zero steps the length
            // would be -1 and the allocation throws.
            var result = ProcedureInfo.TwoWay ? new CalibratorStepInfo[count * 2 - 1] : new CalibratorStepInfo[count];
            // The array is new, but its entries are the same CalibratorStepInfo instances as in
            // StepList, so a change to one entry shows in both.
            for (var i = 0; i < count; i++)
                result[i] = ProcedureInfo.StepList[i];
            if (ProcedureInfo.TwoWay)
            {
                var index = count;
                // Starts at count - 2 to skip the top step already placed at count - 1. With one
                // step the loop does not run, and the result is just that step.
                for (var i = count - 2; i >= 0; i--)
                    result[index++] = ProcedureInfo.StepList[i];
            }
            return result;
        }

        /// <summary>
        /// Describes the sensor under test. ID and SerialNumber are attributes that start as empty
        /// strings; the remaining text, tolerances and limits are nullable elements.
        /// </summary>
        public class SUTDescription
        {
            public SUTDescription()
            {
                ID = "";
                SerialNumber = "";
            }

            [XmlAttribute]
            public string ID { get; set; }
            [XmlElement(IsNullable = true)]
            public string Manufacturer { get; set; }
            [XmlAttribute]
            public string SerialNumber { get; set; }
            [XmlElement(IsNullable = true)]
            public string TypeDescription { get; set; }
            /// <summary>
            /// Absolute tolerance added to the percentage part in CalcPassFail, which drops its
            /// sign with Math.Abs.
            /// </summary>
            [XmlElement(IsNullable = true)]
            public JCDouble PassFailTolerance { get; set; }
            /// <summary>
            /// Percentage of the reference reading, e.g. 0.5 with a reading of 200 adds 1.0 to the
            /// margin.
            /// </summary>
            [XmlElement(IsNullable = true)]
            public JCDouble PassFailTolerancePercent { get; set; }
            [XmlElement(IsNullable = true)]
            public MinMaxTemperatureInfo TemperatureLimits { get; set; }
            [XmlElement(IsNullable = true)]
            public string TagNo1 { get; set; }
            [XmlElement(IsNullable = true)]
            public string TagNo1Info { get; set; }
            [XmlElement(IsNullable = true)]
            public string TagNo2 { get; set; }
            [XmlElement(IsNullable = true)]
            public string TagNo2Info { get; set; }
            [XmlElement(IsNullable = true)]
            public string TagNo3 { get; set; }
            [XmlElement(IsNullable = true)]
            public string TagNo3Info { get; set; }
            [XmlElement(IsNullable = true)]
            public string CertificateNotes { get; set; }
            [XmlElement(IsNullable = true)]
            public string Notes { get; set; }
        }

        /// <summary>
        /// Test-setup choices, all written as XML attributes. RefSensor keeps its value in an
        /// explicit backing field; the others are auto-properties.
        /// </summary>
        public class ScenarioInfo
        {
            private RefSensorType m_RefSensor;
            [XmlAttribute]
            public bool ManualHeatingSource { get; set; }
            [XmlAttribute]
            public RefSensorType RefSensor
            {
                get { return m_RefSensor; }
                set { m_RefSensor = value; }
            }
            [XmlAttribute]
            public SutSensorType SutSensor { get; set; }
            [XmlAttribute]
            public TemperatureUnitType UnitType { get; set; }
        }

        /// <summary>
        /// Identity strings are attributes and start empty, and separate counts are kept for set
        /// and read decimals.
        /// </summary>
        public class CalibratorDescription
        {
            public CalibratorDescription()
            {
                SerialNumber = "";
                Manufacturer = "";
                Type = "";
                ID = "";
            }
            [XmlAttribute]
            public string ID { get; set; }
            [XmlAttribute]
            public string SerialNumber { get; set; }
            [XmlAttribute]
            public string Manufacturer { get; set; }
            [XmlAttribute]
            public string Type { get; set; }
            [XmlAttribute]
            public int NumSetDecimals { get; set; }
            [XmlAttribute]
            public int NumReadDecimals { get; set; }
            [XmlElement(IsNullable = true)]
            public string Notes { get; set; }
            [XmlElement(IsNullable = true)]
            public MinMaxTemperatureInfo TemperatureLimits { get; set; }
            [XmlElement(IsNullable = true)]
            public string CertificateNotes { get; set; }
            [XmlElement(IsNullable = true)]
            public string Uncertainty { get; set; }
        }

        /// <summary>
        /// Follows the same pattern as the other descriptions: identity strings start empty, while
        /// limits and notes are nullable elements.
        /// </summary>
        public class ManualHeatSourceDescription
        {
            public ManualHeatSourceDescription()
            {
                Manufacturer = "";
                Serial = "";
                Type = "";
                ID = "";
            }
            [XmlAttribute]
            public string Manufacturer { get; set; }
            [XmlAttribute]
            public string ID { get; set; }
            [XmlAttribute]
            public string Serial { get; set; }
            [XmlAttribute]
            public string Type { get; set; }
            [XmlElement(IsNullable = true)]
            public MinMaxTemperatureInfo TemperatureLimits { get; set; }
            [XmlAttribute]
            public int NumDecimals { get; set; }
            [XmlElement(IsNullable = true)]
            public string CertificateNotes { get; set; }
            [XmlElement(IsNullable = true)]
            public string Notes { get; set; }
        }

        /// <summary>
        /// Adds a ChannelNo attribute to the usual identity fields, and all four identity strings
        /// start empty.
        /// </summary>
        public class ManualTrueReadInfo
        {
            public ManualTrueReadInfo()
            {
                Manufacturer = "";
                Serial = "";
                Type = "";
                ID = "";
            }
            [XmlAttribute]
            public string Manufacturer { get; set; }
            [XmlAttribute]
            public string Serial { get; set; }
            [XmlAttribute]
            public string Type { get; set; }
            [XmlAttribute]
            public string ID { get; set; }
            [XmlAttribute]
            public int NumDecimals { get; set; }
            [XmlElement(IsNullable = true)]
            public string CertificateNotes { get; set; }
            [XmlElement(IsNullable = true)]
            public string Notes { get; set; }
            [XmlAttribute]
            public int ChannelNo { get; set; }
        }

        /// <summary>
        /// Only ID, Manufacturer and Serial are initialised; Description, TemperatureLimits and
        /// RefenceSensorSetup may stay null and are then written as nil elements.
        /// </summary>
        public class ReferenceSensorDescription
        {
            public ReferenceSensorDescription()
            {
                ID = "";
                Manufacturer = "";
                Serial = "";
            }
            [XmlAttribute]
            public string ID { get; set; }
            [XmlAttribute]
            public string Manufacturer { get; set; }
            [XmlAttribute]
            public string Serial { get; set; }
            [XmlElement(IsNullable = true)]
            public string Description { get; set; }
            [XmlElement(IsNullable = true)]
            public MinMaxTemperatureInfo TemperatureLimits { get; set; }
            /// <summary>
            /// One of the two decimal counts whose minimum sets the rounding in CalcPassFail.
            /// </summary>
            [XmlAttribute]
            public int NumDecimals { get; set; }
            [XmlAttribute]
            public bool ConvertToTemp { get; set; }
            [XmlElement(IsNullable = true)]
            public PortRibXREFInfo RefenceSensorSetup { get; set; }
            [XmlElement(IsNullable = true)]
            public string Notes { get; set; }
            [XmlElement(IsNullable = true)]
            public string CertificateNotes { get; set; }
        }

        /// <summary>
        /// Holds a SensorType in SibPort plus one nullable element each of PortSibVoltageInfo,
        /// PortSibCurrentInfo, PortSibRTDInfo and PortSibTCInfo. Nothing here ties which of those
        /// is filled to the SibPort value.
        /// </summary>
        public class SensorInputDescription
        {
            public SensorInputDescription()
            {
                ID = "";
                Manufacturer = "";
                SerialNumber = "";
            }
            [XmlAttribute]
            public string ID { get; set; }
            [XmlAttribute]
            public string Manufacturer { get; set; }
            [XmlAttribute]
            public string SerialNumber { get; set; }
            [XmlElement(IsNullable = true)]
            public string TypeDescription { get; set; }
            [XmlElement(IsNullable = true)]
            public MinMaxTemperatureInfo TemperatureLimits { get; set; }
            [XmlElement(IsNullable = true)]
            public string CertificateNotes { get; set; }
            [XmlElement(IsNullable = true)]
            public string Notes { get; set; }
            [XmlElement(IsNullable = true)]
            public string Uncertainty { get; set; }
            [XmlElement(IsNullable = true)]
            public string InputText { get; set; }
            [XmlElement]
            public SensorType SibPort { get; set; }
            [XmlElement(IsNullable = true)]
            public PortSibVoltageInfo VolSibPortType { get; set; }
            [XmlElement(IsNullable = true)]
            public PortSibCurrentInfo CurrentSibPortType { get; set; }
            [XmlElement(IsNullable = true)]
            public PortSibRTDInfo RTDSibPortType { get; set; }
            [XmlElement(IsNullable = true)]
            public PortSibTCInfo TCSibPortType { get; set; }
            [XmlAttribute]
            public bool ConvertToTemp { get; set; }
            /// <summary>
            /// Paired with ReferenceSensor.NumDecimals in CalcPassFail: 3 here and 2 there makes
            /// the comparison use 2 decimals.
            /// </summary>
            [XmlAttribute]
            public int NumDecimals { get; set; }
        }
    }
}
