/*
 * Gives the calibrator manager interface a remote form. Each property read sends a get request
 * telegram through the shared client and returns that telegram's Value, and each property write
 * sends a set request telegram carrying the new value. Each method sends a call request and
 * returns the reply value where the method has one. Every telegram class has the same name as the
 * member it serves, and the generic argument or object initializer picks it by type. Nothing is
 * cached or checked here, so every access is one round trip, and the device's reply decides what a
 * value is.
 */
namespace Cyrivik.Syrevo.Communication.JCEngine
{
    using System;
    using Telegrams;
    using Telegrams.JCAPI.CalibratorManager;

    using Cyrivik.Syrevo.App.Engine.Managers;
    using Cyrivik.Syrevo.Communication.JCDAO;
    ///<summary>
    ///the client interface to the calibrator manager: every property is a get or set request of the
    ///telegram of the same name, every method a call request
    ///</summary>
    internal class ClientCalibratorManager : DorleTiaClientContainer, ICalibratorManagerInternal
    {
        /// <summary>
        /// Hands the client to the base container, which exposes it as Client; every member below
        /// sends its telegram through that one object, and this class keeps no other state.
        /// </summary>
        public ClientCalibratorManager(DorleTiaClient client)
            : base(client)
        {
        }

        /// <summary>
        /// This property has no setter, so the list can only be read here; the slots are filled
        /// through SaveSettings. The whole array comes back from one get request.
        /// </summary>
        public SettingsInfo[] SettingsList
        {
            get
            {
                TelegramValue<SettingsInfo[]> telegram = this.Client.SubmitGetRequestTelegram<SettingsList>();
                return telegram.Value;
            }
        }

        /// <summary>
        /// Identity and capabilities arrive as one CalibratorDeviceInfo per request. A caller that
        /// needs several fields should read it once and keep the object, because each access is a
        /// new round trip.
        /// </summary>
        public CalibratorDeviceInfo CalibratorDevice
        {
            get
            {
                TelegramValue<CalibratorDeviceInfo> telegram = this.Client.SubmitGetRequestTelegram<CalibratorDevice>();
                return telegram.Value;
            }
        }

        /// <summary>
        /// Get and set are separate round trips. A read right after a write shows whatever the
        /// device reports, and this class does not compare it with the value sent.
        /// </summary>
        public DateTime CalibrationDate
        {
            get
            {
                TelegramValue<DateTime> telegram = this.Client.SubmitGetRequestTelegram<CalibrationDate>();
                return telegram.Value;
            }
            set
            {
                // The new value travels in the telegram's Value field, and nothing checks the
                // DateTime or its Kind before sending.
                this.Client.SubmitSetRequestTelegram(new CalibrationDate { Value = value });
            }
        }

        /// <summary>
        /// Uses the same pattern as CalibrationDate but its own telegram type, so each of the three
        /// dates is read and written on its own.
        /// </summary>
        public DateTime RIBCalibrationDate
        {
            get
            {
                TelegramValue<DateTime> telegram = this.Client.SubmitGetRequestTelegram<RIBCalibrationDate>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new RIBCalibrationDate { Value = value });
            }
        }

        public DateTime SIBCalibrationDate
        {
            get
            {
                TelegramValue<DateTime> telegram = this.Client.SubmitGetRequestTelegram<SIBCalibrationDate>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SIBCalibrationDate { Value = value });
            }
        }

        /// <summary>
        /// The setter does no check, so a null or empty string is sent unchanged.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                TelegramValue<string> telegram = this.Client.SubmitGetRequestTelegram<SerialNumber>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SerialNumber { Value = value });
            }
        }

        /// <summary>
        /// Reads and writes the device's own clock, not this machine's. Use CalibratorTimeToUtc and
        /// CalibratorTimeFromUtc to relate it to UTC.
        /// </summary>
        public DateTime CalibratorClock
        {
            get
            {
                TelegramValue<DateTime> telegram = this.Client.SubmitGetRequestTelegram<CalibratorClock>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new CalibratorClock { Value = value });
            }
        }

        /// <summary>
        /// Qualified as JCDAO.TimeZoneInfo because both System and the JCDAO namespace are imported
        /// here, so the bare name would be ambiguous with System.TimeZoneInfo.
        /// </summary>
        public JCDAO.TimeZoneInfo[] CalibratorAllTimeZones
        {
            get
            {
                TelegramValue<JCDAO.TimeZoneInfo[]> telegram = this.Client.SubmitGetRequestTelegram<CalibratorAllTimeZones>();
                return telegram.Value;
            }
        }

        /// <summary>
        /// The setter sends the given zone object as it is and does not match it against
        /// CalibratorAllTimeZones.
        /// </summary>
        public JCDAO.TimeZoneInfo CalibratorTimeZone
        {
            get
            {
                TelegramValue<JCDAO.TimeZoneInfo> telegram = this.Client.SubmitGetRequestTelegram<CalibratorTimeZone>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new CalibratorTimeZone { Value = value });
            }
        }

        /// <summary>
        /// The whole CalibratorStateInfo travels in both directions. Changing a field on an object
        /// that a get returned sends nothing; the change reaches the device only when the whole
        /// object is assigned back through the setter.
        /// </summary>
        public CalibratorStateInfo CalibratorMode
        {
            get
            {
                TelegramValue<CalibratorStateInfo> telegram = this.Client.SubmitGetRequestTelegram<CalibratorMode>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new CalibratorMode { Value = value });
            }
        }

        public bool SilentMode
        {
            get
            {
                TelegramValue<bool> telegram = this.Client.SubmitGetRequestTelegram<SilentMode>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SilentMode { Value = value });
            }
        }

        /// <summary>
        /// Any int is sent as it is, negative or zero included, because there is no range check
        /// here.
        /// </summary>
        public int StirrerSpeed
        {
            get
            {
                TelegramValue<int> telegram = this.Client.SubmitGetRequestTelegram<StirrerSpeed>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new StirrerSpeed { Value = value });
            }
        }

        public TemperatureUnitType TemperatureUnit
        {
            get
            {
                TelegramValue<TemperatureUnitType> telegram = this.Client.SubmitGetRequestTelegram<TemperatureUnit>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new TemperatureUnit { Value = value });
            }
        }

        public TemperatureSpan SlopeRate
        {
            get
            {
                TelegramValue<TemperatureSpan> telegram = this.Client.SubmitGetRequestTelegram<SlopeRate>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SlopeRate { Value = value });
            }
        }

        /// <summary>
        /// The code is read and written as a plain int through its own telegram, with no check or
        /// masking on this side.
        /// </summary>
        public int AccessCode
        {
            get
            {
                TelegramValue<int> telegram = this.Client.SubmitGetRequestTelegram<AccessCode>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new AccessCode { Value = value });
            }
        }

        /// <summary>
        /// This property has no setter; the firmware record comes fresh from the device on each
        /// read.
        /// </summary>
        public FirmwareInfo CurrentFirmware
        {
            get
            {
                TelegramValue<FirmwareInfo> telegram = this.Client.SubmitGetRequestTelegram<CurrentFirmware>();
                return telegram.Value;
            }
        }

        /// <summary>
        /// This property is read-only here. It changes only through SetOptionCode, which also needs
        /// a code.
        /// </summary>
        public uint OptionCode
        {
            get
            {
                TelegramValue<uint> telegram = this.Client.SubmitGetRequestTelegram<OptionCode>();
                return telegram.Value;
            }
        }

        /// <summary>
        /// Holds the uptime the device reported when the request was made. The returned TimeSpan
        /// does not advance afterwards, so read it again for a newer value.
        /// </summary>
        public TimeSpan CalibratorUptime
        {
            get
            {
                TelegramValue<TimeSpan> telegram = this.Client.SubmitGetRequestTelegram<CalibratorUptime>();
                return telegram.Value;
            }
        }

        /// <summary>
        /// This property is read-only here. FrequencyProtection and SetFrequencyProtection are the
        /// members on this class that deal with the mains frequency.
        /// </summary>
        public MainsFrequencyType MainsFrequency
        {
            get
            {
                TelegramValue<MainsFrequencyType> telegram = this.Client.SubmitGetRequestTelegram<MainsFrequency>();
                return telegram.Value;
            }
        }

        public JCDouble GlobalPIDCoefficient
        {
            get
            {
                TelegramValue<JCDouble> telegram = this.Client.SubmitGetRequestTelegram<GlobalPIDCoefficient>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new GlobalPIDCoefficient { Value = value });
            }
        }

        /// <summary>
        /// The whole collection of loops travels as one value. To change one loop, read the
        /// collection, change that PIDLoopInfo, and then set the whole collection back.
        /// </summary>
        public PIDCollectionInfo PIDLoopParameters
        {
            get
            {
                TelegramValue<PIDCollectionInfo> telegram = this.Client.SubmitGetRequestTelegram<PIDLoopParameters>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new PIDLoopParameters { Value = value });
            }
        }

        /// <summary>
        /// Like PIDLoopParameters, all the factors are sent together, so a write replaces every
        /// factor with the values in the given object.
        /// </summary>
        public FPSCRegulationFactorsInfo FPSCRegulationFactors
        {
            get
            {
                TelegramValue<FPSCRegulationFactorsInfo> telegram = this.Client.SubmitGetRequestTelegram<FPSCRegulationFactors>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new FPSCRegulationFactors { Value = value });
            }
        }

        public JCDouble CJAdjustmentCoefficient
        {
            get
            {
                TelegramValue<JCDouble> telegram = this.Client.SubmitGetRequestTelegram<CJAdjustmentCoefficient>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new CJAdjustmentCoefficient { Value = value });
            }
        }

        /// <summary>
        /// Volume and sound settings are sent as one object, so set every field before assigning
        /// it.
        /// </summary>
        public OutputSoundSyncRelayInfo OutputSoundSyncRelay
        {
            get
            {
                TelegramValue<OutputSoundSyncRelayInfo> telegram = this.Client.SubmitGetRequestTelegram<OutputSoundSyncRelay>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new OutputSoundSyncRelay { Value = value });
            }
        }

        public HWRevisionInfo HardwareRevision
        {
            get
            {
                TelegramValue<HWRevisionInfo> telegram = this.Client.SubmitGetRequestTelegram<HardwareRevision>();
                return telegram.Value;
            }
        }

        /// <summary>
        /// This property is read-only here and is written only through SetCountryProtection.
        /// </summary>
        public uint CountryProtection
        {
            get
            {
                TelegramValue<uint> telegram = this.Client.SubmitGetRequestTelegram<CountryProtection>();
                return telegram.Value;
            }
        }

        /// <summary>
        /// This property is read-only here and is written only through SetSensorProtection.
        /// </summary>
        public uint SensorProtection
        {
            get
            {
                TelegramValue<uint> telegram = this.Client.SubmitGetRequestTelegram<SensorProtection>();
                return telegram.Value;
            }
        }

        public MainsFrequencyType FrequencyProtection
        {
            get
            {
                TelegramValue<MainsFrequencyType> telegram = this.Client.SubmitGetRequestTelegram<FrequencyProtection>();
                return telegram.Value;
            }
        }

        /// <summary>
        /// The interval is sent as a bare int, and nothing here checks its sign or unit.
        /// </summary>
        public int CalibrationCheckInterval
        {
            get
            {
                TelegramValue<int> telegram = this.Client.SubmitGetRequestTelegram<CalibrationCheckInterval>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new CalibrationCheckInterval { Value = value });
            }
        }

        /// <summary>
        /// The slot number goes to the device unchecked as the call's value. Because the method is
        /// void, no reply value reaches the caller.
        /// </summary>
        public void SaveSettings(int slot)
        {
            this.Client.SubmitCallRequestTelegram(new SaveSettings { Value = slot });
        }

        public void LoadSettings(int slot)
        {
            this.Client.SubmitCallRequestTelegram(new LoadSettings { Value = slot });
        }

        /// <summary>
        /// The device does the conversion. The time goes out as the call's value, and the type
        /// argument makes the reply come back as a DateTime.
        /// </summary>
        public DateTime CalibratorTimeToUtc(DateTime localTime)
        {
            return this.Client.SubmitCallRequestTelegram<DateTime>(new CalibratorTimeToUtc { Value = localTime });
        }

        public DateTime CalibratorTimeFromUtc(DateTime utcTime)
        {
            return this.Client.SubmitCallRequestTelegram<DateTime>(new CalibratorTimeFromUtc { Value = utcTime });
        }

        /// <summary>
        /// The call needs no argument, so the telegram is sent without setting a value.
        /// </summary>
        public void SetFactoryDefaults()
        {
            this.Client.SubmitCallRequestTelegram(new SetFactoryDefaults());
        }

        public void PlaySound(SoundType sound)
        {
            this.Client.SubmitCallRequestTelegram(new PlaySound { Value = sound });
        }

        /// <summary>
        /// Packs the value and the code into one SetProtectionInfo, because a call telegram carries
        /// a single Value. The bool is the device's answer and is returned as it is, so a false
        /// reply is not turned into an exception.
        /// </summary>
        public bool SetCountryProtection(UInt32 value, short code)
        {
            return this.Client.SubmitCallRequestTelegram<bool>(new SetCountryProtection { Value = new SetProtectionInfo { Value = value, Code = code } });
        }

        /// <summary>
        /// Uses the same packing and bool reply as SetCountryProtection, with its own telegram
        /// type.
        /// </summary>
        public bool SetSensorProtection(UInt32 value, short code)
        {
            return this.Client.SubmitCallRequestTelegram<bool>(new SetSensorProtection { Value = new SetProtectionInfo { Value = value, Code = code } });
        }

        /// <summary>
        /// Uses the same packing and bool reply as SetCountryProtection, sent through the
        /// SetOptionCode telegram.
        /// </summary>
        public bool SetOptionCode(UInt32 value, short code)
        {
            return this.Client.SubmitCallRequestTelegram<bool>(new SetOptionCode { Value = new SetProtectionInfo { Value = value, Code = code } });
        }

        /// <summary>
        /// Uses SetFrequencyProtectionInfo instead of SetProtectionInfo, because the value here is
        /// a MainsFrequencyType rather than a UInt32.
        /// </summary>
        public bool SetFrequencyProtection(MainsFrequencyType value, short code)
        {
            return this.Client.SubmitCallRequestTelegram<bool>(new SetFrequencyProtection { Value = new SetFrequencyProtectionInfo { Value = value, Code = code } });
        }
    }
}
