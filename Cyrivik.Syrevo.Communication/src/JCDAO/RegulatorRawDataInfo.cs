/*
 * Bundles six RegulatorRawInfo snapshots under the READ, TC1, TC2, FPCS, SFT and SFD names.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class RegulatorRawDataInfo
    {
        public RegulatorRawInfo READ { get; set; }
        public RegulatorRawInfo TC1 { get; set; }
        public RegulatorRawInfo TC2 { get; set; }
        public RegulatorRawInfo FPCS { get; set; }
        public RegulatorRawInfo SFT { get; set; }
        public RegulatorRawInfo SFD { get; set; }
    }
}
