/*
 * Holds a time zone's name, numeric ID and daylight saving flag.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class TimeZoneInfo
    {
        public string ZoneName { get; set; }

        public int ZoneID { get; set; }

        public bool UseDaylightTimeSaving { get; set; }

    }
}
