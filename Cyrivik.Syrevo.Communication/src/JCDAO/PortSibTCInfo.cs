/*
 * Holds cold junction settings and a sensor type for a TC port.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class PortSibTCInfo
    {
        public ColdJunctionCompensationInfo ColdJunction { get; set; }

        public string SensorType { get; set; }

        public PortSibTCInfo Copy()
        {
            // A null ColdJunction stays null; otherwise its own Copy supplies the new one.
            return new PortSibTCInfo { ColdJunction = ColdJunction == null ? null : this.ColdJunction.Copy(), SensorType = this.SensorType };
        }
    }
}
