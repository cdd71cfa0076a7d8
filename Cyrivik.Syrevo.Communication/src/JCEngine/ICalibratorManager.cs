using System;
using System.Linq;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.Utilities;
using Cyrivik.Syrevo.App.Engine.Managers;

namespace Cyrivik.Syrevo.Communication.JCEngine
{
    /// <summary>
    /// Defines methods to communicate with Calibrator Information.
    /// </summary>
    public interface ICalibratorManager
    {
        /// <summary>
        /// Gets the list of settings.
        /// </summary>
        /// <value>
        /// The settings list.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        SettingsInfo[] SettingsList
        {
            // Get-only array; the slot numbers passed to SaveSettings and LoadSettings are plain
            // ints, and no valid range is declared here.
            get;
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        /// <param name="slot">The slot.</param>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        void SaveSettings( int slot );

        /// <summary>
        /// Loads the settings.
        /// </summary>
        /// <param name="slot">The slot.</param>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        void LoadSettings( int slot );

        /// <summary>
        /// Gets the calibrator device.
        /// </summary>
        /// <value>
        /// The calibrator device.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.NotImplemented )]
        CalibratorDeviceInfo CalibratorDevice
        {
            get;
        }

        /// <summary>
        /// Gets or sets the calibration date.
        /// </summary>
        /// <value>
        /// The calibration date.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, -1, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        DateTime CalibrationDate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the RIB calibration date.
        /// </summary>
        /// <value>
        /// The RIB calibration date.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, -1, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        DateTime RIBCalibrationDate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SIB calibration date.
        /// </summary>
        /// <value>
        /// The SIB calibration date.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, -1, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        DateTime SIBCalibrationDate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>
        /// The serial number.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, -1, "-", InterfaceStatusAttribute.UIStatus.NotImplemented )]
        string SerialNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the calibrator clock.
        /// </summary>
        /// <value>
        /// The calibrator clock.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.NotImplemented )]
        DateTime CalibratorClock
        {
            // CalibratorTimeToUtc and CalibratorTimeFromUtc below convert to and from this clock's
            // time basis, so values read here are not assumed to be UTC.
            get;
            set;
        }

        /// <summary>
        /// Calibrators the time to UTC.
        /// </summary>
        /// <param name="localTime">The local time.</param>
        /// <returns></returns>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.NotImplemented )]
        DateTime CalibratorTimeToUtc( DateTime localTime );

        /// <summary>
        /// Calibrators the time from UTC.
        /// </summary>
        /// <param name="utcTime">The UTC time.</param>
        /// <returns></returns>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.NotImplemented )]
        DateTime CalibratorTimeFromUtc( DateTime utcTime );

        /// <summary>
        /// Gets the calibrator all time zones.
        /// </summary>
        /// <value>
        /// The calibrator all time zones.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.NotDone, 4, "-", InterfaceStatusAttribute.UIStatus.NotImplemented )]
        JCDAO.TimeZoneInfo[] CalibratorAllTimeZones
        {
            // This is the device's own TimeZoneInfo type from JCDAO, not System.TimeZoneInfo; the
            // qualified name avoids the clash with the System namespace imported above.
            get;
        }

        /// <summary>
        /// Gets or sets the calibrator time zone.
        /// </summary>
        /// <value>
        /// The calibrator time zone.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.NotDone, 4, "-", InterfaceStatusAttribute.UIStatus.NotImplemented )]
        JCDAO.TimeZoneInfo CalibratorTimeZone
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the calibrator mode.
        /// </summary>
        /// <value>
        /// The calibrator mode.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.NotDone, -1, "-", InterfaceStatusAttribute.UIStatus.ZalmerioCalcOnly )]
        CalibratorStateInfo CalibratorMode
        {
            // The mode is typed as CalibratorStateInfo, the same state object other members use,
            // rather than as a plain enum.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [silent mode].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [silent mode]; otherwise, <c>false</c>.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        bool SilentMode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the stirrer speed.
        /// </summary>
        /// <value>
        /// The stirrer speed.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        int StirrerSpeed
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the temperature unit.
        /// </summary>
        /// <value>
        /// The temperature unit.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        TemperatureUnitType TemperatureUnit
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the slope rate.
        /// </summary>
        /// <value>
        /// The slope rate.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        TemperatureSpan SlopeRate
        {
            // The rate is a TemperatureSpan, a temperature difference rather than an absolute
            // Temperature.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the access code.
        /// </summary>
        /// <value>
        /// The access code.
        /// </value>
        int AccessCode
        {
            // A plain int with no declared range or validation in this contract.
            get;
            set;
        }

        /// <summary>
        /// Gets the current firmware.
        /// </summary>
        /// <value>
        /// The current firmware.
        /// </value>
        FirmwareInfo CurrentFirmware
        {
            get;
        }

        /// <summary>
        /// Gets the option code.
        /// </summary>
        /// <value>
        /// The option code.
        /// </value>
        uint OptionCode
        {
            // Get-only here; writing it requires SetOptionCode on the internal manager.
            get;
        }
    }
}
