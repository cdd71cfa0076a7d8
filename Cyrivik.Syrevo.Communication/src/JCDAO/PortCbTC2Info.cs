/*
 * Carries the temperature calculation coefficients configured for this port.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class PortCbTC2Info
    {
        public TemperatureCalcCoefficientsInfo Coefficients { get; set; }
    }
}
