/*
 * Gathers ControlValues for the primary and two slave controllers, plus PowerFpsc, the fan power
 * and the fan level.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class TemperatureControlInfo
    {
        public ControlValues Primary { get; set; }

        public ControlValues Slave1 { get; set; }

        public ControlValues Slave2 { get; set; }

        public JCDouble PowerFpsc { get; set; }

        public JCDouble FanPower { get; set; }

        public int FanLevel { get; set; }
    }
}
