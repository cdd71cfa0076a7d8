using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Cyrivik.Syrevo.Communication.JCDAO;
namespace Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibratorManager
{
    /// <summary>
    /// Retrieves a list of all the time zones used in the Calibrator
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class CalibratorAllTimeZones : TelegramValue<TimeZoneInfo[]>
    {
    }

    /// <summary>
    /// Returns the details for a specific time zone used in the Calibrator
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class CalibratorTimeZone : TelegramValue<TimeZoneInfo>
    {
    }
    /// <summary>
    /// Carries the calibrator state as a CalibratorStateInfo value; the class adds no members of
    /// its own.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class CalibratorMode : TelegramValue<CalibratorStateInfo>
    {
    }

    /// <summary>
    /// Define the frequency of the main supply.
    /// Modification requires in mainly StandBy cannot be modified during any regulation 
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class MainsFrequency : TelegramValue<MainsFrequencyType>
    {
    }

    /// <summary>
    /// d3 coefficient for the PID loop calculations
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class GlobalPIDCoefficient : TelegramValue<JCDouble>
    {
    }
    /// <summary>
    /// Carries the PID loop parameters as one PIDCollectionInfo value, separate from the single d3
    /// coefficient in GlobalPIDCoefficient.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class PIDLoopParameters : TelegramValue<PIDCollectionInfo>
    {
    }

    /// <summary>
    /// Cold junction temperature adjustment coefficient (-0.3, 0.3). The CJ adjustment is set to 0 by default, except in the case 
    /// of –40 and +70°C models where –0.15 is set as the default except the model RTC350 where it is set to –0.27.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class CJAdjustmentCoefficient : TelegramValue<JCDouble>
    {
    }
    /// <summary>
    /// Carries the FPSC regulation factors as one FPSCRegulationFactorsInfo value.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class FPSCRegulationFactors : TelegramValue<FPSCRegulationFactorsInfo>
    {
    }

    /// <summary>
    /// Serial number of Calibrator
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SerialNumber : TelegramValue<string>
    {
    }

    /// <summary>
    /// Boolean flag carried as a plain bool, so it has no null or unset state.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SilentMode : TelegramValue<bool>
    {
    }
    /// <summary>
    /// Carries an array of SettingsInfo from the application engine managers; the array may be
    /// empty.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SettingsList : TelegramValue<App.Engine.Managers.SettingsInfo[]>
    {
    }

    /// <summary>
    /// When VRS port is connected, an additional command line is provided to adjust the sound signals relays with 
    /// the start of the SET stabilization. 
    /// This command line sends the delay between the start of the SET stabilization and the transmission of the four soundings. 
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class OutputSoundSyncRelay : TelegramValue<OutputSoundSyncRelayInfo>
    {
    }
    /// <summary>
    /// Carries the SoundType to play.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class PlaySound : TelegramValue<SoundType>
    {
    }

    /// <summary>
    /// Specify stirrer speed (100%, 90%,…  0%)
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class StirrerSpeed : TelegramValue<int>
    {
    }

    /// <summary>
    /// Defines the ResultUnit and SpanNumberDigits for Temperature
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class TemperatureUnit : TelegramValue<TemperatureUnitType>
    {
    }

    /// <summary>
    /// Defines the ResultUnit and SpanNumberDigits for Temperature SlopeRate
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SlopeRate : TelegramValue<TemperatureSpan>
    {
    }

    /// <summary>
    /// Reports the HW revision of some key components of the calibration system
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class HardwareRevision : TelegramValue<HWRevisionInfo>
    {
    }

    /// <summary>
    /// Writes a country protection value paired with a short code in SetProtectionInfo, while
    /// CountryProtection reads the value back as a bare uint.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SetCountryProtection : TelegramValue<SetProtectionInfo>
    {
    }

    /// <summary>
    /// Read side of country protection: only the uint value, without the code.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class CountryProtection : TelegramValue<uint>
    {
    }
    /// <summary>
    /// Writes the sensor protection value together with its short code; SensorProtection reads back
    /// the bare uint.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SetSensorProtection : TelegramValue<SetProtectionInfo>
    {
    }
    /// <summary>
    /// Writes an option code using the same value-plus-code shape as the protection setters;
    /// OptionCode reads back the bare uint.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SetOptionCode : TelegramValue<SetProtectionInfo>
    {
    }

    /// <summary>
    /// Read side of sensor protection: only the uint value.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SensorProtection : TelegramValue<uint>
    {
    }
    /// <summary>
    /// Read side of the option code: only the uint value.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class OptionCode : TelegramValue<uint>
    {
    }

    /// <summary>
    /// Writes the frequency protection as a MainsFrequencyType paired with a short code, because a
    /// uint cannot hold that enum type.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SetFrequencyProtection : TelegramValue<SetFrequencyProtectionInfo>
    {
    }
    /// <summary>
    /// Read side of frequency protection: the MainsFrequencyType alone, the same type
    /// MainsFrequency carries.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class FrequencyProtection : TelegramValue<MainsFrequencyType>
    {
    }
    /// <summary>
    /// Carries the access code as an int.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AccessCode : TelegramValue<int>
    {
    }

    /// <summary>
    /// Retrieves a FirmWare info object 
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class CurrentFirmware : TelegramValue<FirmwareInfo>
    {
    }

    /// <summary>
    /// Delay in days that validates the generation of the warning calibration check
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class CalibrationCheckInterval : TelegramValue<int>
    {
    }
}
/// <summary>
/// Payload for the protection and option setters: the value to store plus a short code sent with
/// it.
/// </summary>
public class SetProtectionInfo
{
    /// <summary>
    /// Value that the matching read telegram returns as a uint.
    /// </summary>
    public uint Value { get; set; }
    /// <summary>
    /// Code that travels with the value; the read telegrams never return it.
    /// </summary>
    public short Code { get; set; }
}
/// <summary>
/// Same shape as SetProtectionInfo, but the value is a mains frequency type rather than a uint.
/// </summary>
public class SetFrequencyProtectionInfo
{
    public MainsFrequencyType Value { get; set; }
    public short Code { get; set; }
}
