/*
 * Holds a device's network settings as strings plus a DHCP flag. The constructor sets every string
 * to empty, so a new instance has no null addresses, and DHCPEnabled starts false.
 */
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class NetworkConfigurationInfo
    {
        public NetworkConfigurationInfo()
        {
            IPAddress = string.Empty;
            SubnetMask = string.Empty;
            Gateway = string.Empty;
            MacAddress = string.Empty;
        }

        public string IPAddress { get; set; }
        public string SubnetMask { get; set; }
        public string Gateway { get; set; }
        public string MacAddress { get; set; }
        public bool DHCPEnabled { get; set; }
    }
}
