/*
 * Groups one controller's set and read temperatures, power and the two HeatCool flags as a single
 * record.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class ControlValues
    {
        public JCDouble SETTemperature { get; set; }

        public JCDouble READTemperature { get; set; }

        public JCDouble Power { get; set; }

        public bool HeatCool1 { get; set; }

        public bool HeatCool2 { get; set; }
    }
}
