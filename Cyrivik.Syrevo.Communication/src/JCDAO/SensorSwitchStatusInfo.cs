/*
 * Reports whether the sensor switch is closed, as a single flag.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class SensorSwitchStatusInfo
    {
        public bool IsClosed { get; set; }
    }
}
