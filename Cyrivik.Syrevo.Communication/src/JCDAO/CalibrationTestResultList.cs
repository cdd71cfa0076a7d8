/*
 * Wraps an array of calibration results together with an integer result counter.
 */
using System;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    [Serializable]
    public class CalibrationTestResultList
    {
        public int ResultCounter { get; set; }
        public CalibrationTestResultInfo[] CalibrationTestResults { get; set; }
    }
}
