/*
 * Holds the eight JCDouble values of one PID loop as plain get and set properties, with no checks,
 * defaults or logic of its own.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    /// <summary>
    /// The parameters of one PID loop.
    /// </summary>
    public class PIDLoopInfo
    {
        public JCDouble AL { get; set; }
        public JCDouble TI { get; set; }
        public JCDouble TD { get; set; }
        public JCDouble K { get; set; }
        public JCDouble RS { get; set; }
        public JCDouble PA { get; set; }
        public JCDouble PB { get; set; }
        public JCDouble PC { get; set; }
    }
}
