/*
 * Holds the Teds record for this port as its only setting.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class PortRibXREFInfo
    {
        public Teds Teds { get; set; }
    }
}
