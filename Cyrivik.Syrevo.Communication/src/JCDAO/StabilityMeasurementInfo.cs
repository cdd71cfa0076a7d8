namespace Cyrivik.Syrevo.Communication.JCDAO
{
    /// <summary>
    /// Stability state of one input: the tolerance band, the seconds required inside it and the
    /// seconds the input has been inside it so far.
    /// </summary>
    public class StabilityMeasurementInfo
    {
        public TemperatureSpan Tolerance { get; set; }
        public int RequiredSeconds { get; set; }
        public JCDouble Seconds { get; set; }
    }
}
