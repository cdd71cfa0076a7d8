namespace Cyrivik.Syrevo.Communication.JCDAO
{
    /// <summary>
    /// The four FPSC regulation factors.
    /// </summary>
    public class FPSCRegulationFactorsInfo
    {
        public JCDouble F1 { get; set; }
        public JCDouble F2 { get; set; }
        public JCDouble F3 { get; set; }
        public JCDouble F4 { get; set; }
    }
}
