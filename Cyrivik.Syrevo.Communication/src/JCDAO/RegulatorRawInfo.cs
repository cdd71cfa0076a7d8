/*
 * Holds one regulator's set and read temperatures, its error, the U1, U2, I1 and I2 values and its
 * output, each as a JCDouble written as a val attribute.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class RegulatorRawInfo
    {
        public JCDouble SetTemperature { get; set; }
        public JCDouble ReadTemperature { get; set; }
        public JCDouble Error { get; set; }
        public JCDouble U1 { get; set; }
        public JCDouble U2 { get; set; }
        public JCDouble I1 { get; set; }
        public JCDouble I2 { get; set; }
        public JCDouble Output { get; set; }
    }
}
