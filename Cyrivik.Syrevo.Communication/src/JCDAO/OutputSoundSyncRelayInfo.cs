/*
 * Carries output sound settings: a volume level and whether sound is on.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class OutputSoundSyncRelayInfo
    {
        public int Volume { get; set; }

        public bool IsSoundOn { get; set; }
    }
}
