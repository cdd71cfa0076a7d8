/*
 * Holds a sensor's identification record (manufacturer, model, version and serial numbers)
 * together with its SensorTemplate. The extended serial number is stored raw. It is exposed and
 * serialized through a property that cuts it at the first NUL character.
 */
using System;
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class Teds
    {
        public Int32 ManufacturerId { get; set; }
        public Int32 ModelNumber { get; set; }
        public Char VersionLetter { get; set; }
        public Int32 VersionNumber { get; set; }
        public Int32 SerialNumber { get; set; }
        /// <summary>
        /// The raw text is excluded from XML. Only SerialNumberExtended is written, so the
        /// serialized form is already trimmed.
        /// </summary>
        [XmlIgnore]
        public string SerialNumberExtendedRaw { get; set; }
        /// <summary>
        /// Null or empty raw text yields null. Otherwise the text up to the first '\0' is returned,
        /// so "AB12\0\0" gives "AB12", and text with no NUL comes back whole. The setter stores its
        /// value unchanged.
        /// </summary>
        public string SerialNumberExtended
        {
            get
            {
                if(String.IsNullOrEmpty(SerialNumberExtendedRaw))
                {
                    return null;
                }
                int end=SerialNumberExtendedRaw.IndexOf('\0');
                if(end==-1)
                {
                    return SerialNumberExtendedRaw;
                }
                return SerialNumberExtendedRaw.Substring(0,end);
            }
            set { SerialNumberExtendedRaw = value; }
        }
        public SensorTemplate Sensor { get; set; }

        public override string ToString()
        {
            return "[ManufacturerId:" + ManufacturerId
                   + ", ModelNumber:" + ModelNumber
                   + ", Version:" + VersionLetter + " " + VersionNumber
                   + ", SerialNumber:" + SerialNumber
                   + ", SerialNumberExtended:" + SerialNumberExtended
                   + ", Sensor:" + Sensor + "]";
        }
    }
}
