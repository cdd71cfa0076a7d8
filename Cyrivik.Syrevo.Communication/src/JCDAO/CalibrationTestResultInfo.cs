/*
 * Holds the recorded outcome of one calibration run: its timing, the ambient and manual
 * cold-junction temperatures, the sensor under test, and one CalibrationResultStep per step. Each
 * step sets its own Pass flag in CalcPassFail. That method reads the tolerances, unit and decimal
 * counts from a WorkOrderInfo, so those parts of the work order must be filled in before it is
 * called.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    [Serializable]
    public class CalibrationTestResultInfo
    {
        public Temperature AmbientTemperature { get; set; }
        [XmlAttribute]
        public DateTime Start { get; set; }
        [XmlAttribute]
        public DateTime End { get; set; }
        public CalibrationResultStep[] StepResultList { get; set; }
        [XmlAttribute]
        public bool AsFoundAsLeft { get; set; }
        public WorkOrderInfo.SUTDescription SensorUnderTest { get; set; }
        public bool ManualTemperatureDuring { get; set; }
        public Temperature ManualCJTemperature { get; set; }
        public String ReferenceSensorSerial { get; set; }
    }

    public class CalibrationResultStep
    {
        public Measurement RefSensorTemp { get; set; }
        public Measurement SUTTemp { get; set; }
        public Temperature SETTemperature { get; set; }
        [XmlAttribute]
        public bool Pass { get; set; }
        /// <summary>
        /// Time at when end of step read the different sensors
        /// </summary>
        [XmlAttribute]
        public DateTime TimeStamp { get; set; }
        [XmlAttribute]
        public bool StepSkipped { get; set; }
        [XmlAttribute]
        public bool SwitchStateClosed { get; set; }

        /// <summary>
        /// A skipped step, or a step where either reading equals Temperature.NaN, fails outright.
        /// Otherwise the absolute difference between the SUT and reference readings is compared
        /// with a margin. The margin is the fixed tolerance plus a percentage of the reference
        /// reading, and both sides are rounded to the same number of decimals.
        /// </summary>
        public void CalcPassFail(WorkOrderInfo info)
        {
            var tolerance = info.SensorUnderTest.PassFailTolerance;
            var tolerancePercent = info.SensorUnderTest.PassFailTolerancePercent;
            var unit = info.Scenario.UnitType;
            if (StepSkipped || SUTTemp.TemperatureValue == Temperature.NaN || RefSensorTemp.TemperatureValue == Temperature.NaN)
            {
                Pass = false;
                return;
            }
            // Uses the coarser resolution of the two inputs, e.g. 3 decimals on the sensor input
            // and 2 on the reference sensor give 2.
            var numDecimal = Math.Min(info.SensorInput.NumDecimals, info.ReferenceSensor.NumDecimals);
            var diff = Round(Math.Abs((SUTTemp.TemperatureValue - RefSensorTemp.TemperatureValue).ToValue(unit)), numDecimal);
            // Example: tolerance 0.5, percent 1 and a reference of 100.0 give 0.5 + 1.0 = 1.5, so
            // a rounded difference of 1.2 passes and 1.6 fails.
            var tolMargin = Round(Math.Abs((double)tolerance) + Math.Abs(RefSensorTemp.TemperatureValue.ToValue(unit) * (double)tolerancePercent / 100), numDecimal);
            Pass = diff <= tolMargin;
        }

        /// <summary>
        /// Rounds off a number to the given decimal
        /// </summary>
        /// <param name="value">Given number</param>
        /// <param name="dec">number of decimal</param>
        /// <returns>rounded of number</returns>
        private static double Round(double value, int dec)
        {
            // Rounds half up: 2.345 with dec 2 gives floor(234.5 + 0.5) / 100 = 2.35. Both callers
            // pass non-negative values, since diff and tolMargin come from Math.Abs.
            int pow = (int)Math.Pow(10, dec);
            return Math.Floor((value * pow) + 0.5) / pow;
        }
    }
}
