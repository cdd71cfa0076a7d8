/*
 * Declares a calibrator configuration as read-write properties. It covers the reference sensor
 * setup, the selected sensor type with one setup object per sensor kind, and stability. It also
 * holds per-value decimal and temperature-conversion settings, the reference-follow switches and
 * the temperature unit.
 */
using Cyrivik.Syrevo.Communication.Utilities;
using Cyrivik.Syrevo.Communication.JCDAO;

namespace Cyrivik.Syrevo.App.Engine.Managers
{
    public interface ICalibratorConfig
    {
        PortRibXREFInfo RefenceSensorSetup { get; set; }
        /// <summary>
        /// Each SensorType member other than None has a matching per-kind property below.
        /// </summary>
        SensorType SibPort { get; set; }
        PortSibVoltageInfo VolSibPortType { get; set; }
        PortSibCurrentInfo CurrentSibPortType { get; set; }
        PortSibRTDInfo RTDSibPortType { get; set; }
        PortSibTCInfo TCSibPortType { get; set; }
        StabilitySetupInfo Stability { get; set; }

        int TRUENumDecimals { get; set; }
        bool TRUEConvertToTemp { get; set; }
        int READNumDecimals { get; set; }
        bool READConvertToTemp { get; set; }
        int SENSORNumDecimals { get; set; }
        bool SENSORConvertToTemp { get; set; }
        int SETNumDecimals { get; set; }

        bool UseExternalReferenceSensor { get; set; }
        bool EnableSetFollowsXREF { get; set; }
        bool EnableSetFollowsXDIFF { get; set; }

        TemperatureUnitType TemperatureUnit { get; set; }
    }
}
