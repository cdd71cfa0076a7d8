/*
 * Holds a calibration test's current state and step number as one value.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class CalibrationTestStatus
    {
        public CalibrationTestState State { get; set; }

        public int Step { get; set; }
    }
}
