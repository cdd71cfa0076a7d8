/*
 * Pairs a firmware file path with a detected version, both preset to non-null defaults: an empty
 * path and version 0.0.0.0.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class FirmwareUpgradeInfo
    {
        public FirmwareUpgradeInfo()
        {
            this.FirmVersionDetected = new SerializebleVersion();
            this.FilePath = string.Empty;
        }

        public string FilePath { get; set; }

        public SerializebleVersion FirmVersionDetected { get; set; }       
    }
}
