namespace Cyrivik.Syrevo.Communication.JCDAO
{
    /// <summary>
    /// Stability criteria of the reference and sensor inputs; times are in seconds.
    /// </summary>
    public class StabilitySetupInfo
    {
        public JCDouble IREFStabilityTime { get; set; }
        public TemperatureSpan IREFStabilityTolerance { get; set; }
        public JCDouble IREFExtendedStabilityTime { get; set; }
        public JCDouble XREFStabilityTime { get; set; }
        public TemperatureSpan XREFStabilityTolerance { get; set; }
        public JCDouble SENSORStabilityTime { get; set; }
        public TemperatureSpan SENSORStabilityTolerance { get; set; }
        public bool SENSORStabilityEnabled { get; set; }
    }
}
