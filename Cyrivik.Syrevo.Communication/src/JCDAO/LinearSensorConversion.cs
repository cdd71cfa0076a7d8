/*
 * Stores low and high temperature and input values for a linear sensor conversion.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class LinearSensorConversion
    {   
        public Temperature LowTemp { get; set; }
        public Temperature HighTemp { get; set; }
        public JCDouble LowInput { get; set; }
        public JCDouble HighInput { get; set; }
    }
}
