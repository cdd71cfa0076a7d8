/*
 * Holds an RTD port's wiring configuration together with its sensor type name.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class PortSibRTDInfo
    {
        public RTDConfigInfo Config { get; set; }
        
        public string SensorType { get; set; }
    }
}
