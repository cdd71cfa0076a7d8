namespace Cyrivik.Syrevo.Communication.JCDAO
{
    /// <summary>
    /// Coefficients of an internal sensor's temperature calculation.
    /// </summary>
    public class TemperatureCalcCoefficientsInfo
    {
        public JCDouble R0 { get; set; }
        public JCDouble A { get; set; }
        public JCDouble B { get; set; }
        public JCDouble C { get; set; }
    }
}
