/*
 * Records a removable device's name, whether it is attached and when the record was made. Both
 * constructors stamp Time with the current UTC time. The parameterless constructor starts with an
 * empty name and detached.
 */
using System;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class RemovableDeviceInfo
    {
        public RemovableDeviceInfo()
        {
            Name = string.Empty;
            Attached = false;
            Time = DateTime.UtcNow;
        }

        public RemovableDeviceInfo(string name, bool attached)
        {
            Name = name;
            Attached = attached;
            Time = DateTime.UtcNow;
        }

        public bool Attached { get; set; }
        public string Name { get; set; }
        public DateTime Time { get; set; }
    }
}
