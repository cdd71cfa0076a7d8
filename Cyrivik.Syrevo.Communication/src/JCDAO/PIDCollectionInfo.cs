namespace Cyrivik.Syrevo.Communication.JCDAO
{
    /// <summary>
    /// The parameters of every PID loop of the calibrator.
    /// </summary>
    public class PIDCollectionInfo
    {
        public PIDLoopInfo Primary { get; set; }
        public PIDLoopInfo Slave1 { get; set; }
        public PIDLoopInfo Slave2 { get; set; }
        public PIDLoopInfo FPSC { get; set; }
        public PIDLoopInfo SFT { get; set; }
        public PIDLoopInfo SFD { get; set; }
    }
}
