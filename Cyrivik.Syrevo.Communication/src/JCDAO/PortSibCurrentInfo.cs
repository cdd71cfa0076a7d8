/*
 * Holds the linear sensor conversion configured for this current port.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class PortSibCurrentInfo
    {
        public LinearSensorConversion Conversion { get; set; }
    }
}
