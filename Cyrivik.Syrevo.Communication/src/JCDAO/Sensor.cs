/*
 * Identifies a sensor by ID, name and SensorType.
 */
using System;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class Sensor
    {
        public string ID { get; set; }
        
        public string Name { get; set; }
        
        public SensorType Type { get; set; }
    }
}
