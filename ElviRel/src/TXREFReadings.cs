namespace Cyrivik.Syrevo.Communication
{
    /// <summary>
    /// Values for screen XRef Temperature Measure
    /// </summary>
    public struct TXREFReadings
    {
        /// <summary>
        /// Returned by ReadXRefValues_300 for the XRef measurement screen.
        /// </summary>
        public double SFT_Temp;   // SFT temperature in sensor unit
        public double SFT_Ohm;    // SFT in Ohms
        public double XDiffValue; // XRef to XDiff difference
    }
}
