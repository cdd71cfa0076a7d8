// Stand-in for the calibrator device: its calibrator manager (identity, dates, clock, settings
// slots, regulation parameters, protection codes).
using System;
using System.Linq;
using Cyrivik.Syrevo.App.Engine.Managers;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.JCEngine;

namespace CalibratorStandIn
{
    public class CalibratorManager : ICalibratorManagerInternal
    {
        private readonly CalibratorEngine m_Engine;
        private readonly DateTime m_Started = DateTime.Now;
        private readonly SettingsInfo[] m_Slots = new SettingsInfo[5];
        private TimeSpan m_ClockOffset;

        public CalibratorManager(CalibratorEngine engine)
        {
            m_Engine = engine;
            ModelId = (int)ModelType.RTC_250 + (int)ModelVariantType.B;
            SerialNumber = "SN-0001";
            CurrentFirmware = new FirmwareInfo { Version = "1.0.542", Description = "Calibrator firmware", Time = new DateTime(2012, 3, 1) };
            HardwareRevision = new HWRevisionInfo { MainBoardRevision = 3, SensorInputBoardRevision = 2, ReferenceInputBoardRevision = 2, CBRevision = 5 };
            FactoryMinMaxSetTemperature = new MinMaxTemperatureInfo { MinTemperature = Temperature.FromCelsius(-25), MaxTemperature = Temperature.FromCelsius(250) };
            CalibrationDate = RIBCalibrationDate = SIBCalibrationDate = new DateTime(2012, 1, 1);
            CalibratorTimeZone = new Cyrivik.Syrevo.Communication.JCDAO.TimeZoneInfo { ZoneName = System.TimeZoneInfo.Local.Id, UseDaylightTimeSaving = System.TimeZoneInfo.Local.SupportsDaylightSavingTime };
            CalibratorMode = new CalibratorStateInfo { CalibratorState = CalibratorStateType.Idle, CalibratorRemoteState = CalibratorRemoteStateType.RemoteConnected };
            StirrerSpeed = 100;
            SlopeRate = TemperatureSpan.FromCelsius(10);
            PIDLoopParameters = new PIDCollectionInfo { Primary = Loop(), Slave1 = Loop(), Slave2 = Loop(), FPSC = Loop(), SFT = Loop(), SFD = Loop() };
            FPSCRegulationFactors = new FPSCRegulationFactorsInfo { F1 = 1, F2 = 1, F3 = 1, F4 = 1 };
            OutputSoundSyncRelay = new OutputSoundSyncRelayInfo { Volume = 50, IsSoundOn = true };
            GlobalPIDCoefficient = 1;
            CalibrationCheckInterval = 365;
        }

        private static PIDLoopInfo Loop()
        {
            return new PIDLoopInfo { AL = 1, TI = 100, TD = 10, K = 5, RS = 0, PA = 0, PB = 0, PC = 0 };
        }

        /// <summary>
        /// Model number plus variant; a test may set it to play another model.
        /// </summary>
        public int ModelId { get; set; }

        public MinMaxTemperatureInfo FactoryMinMaxSetTemperature { get; private set; }

        /// <summary>
        /// The last sound played, for whoever listens.
        /// </summary>
        public SoundType? LastSound { get; private set; }

        public CalibratorDeviceInfo CalibratorDevice
        {
            get
            {
                return new CalibratorDeviceInfo
                {
                    Serial = SerialNumber,
                    ProtocolVersion = 1,
                    ModelId = ModelId,
                    CBSWVersion = 3,
                    CBHWVersion = HardwareRevision.CBRevision,
                    InstrumentType = 1,
                    HasSilentMode = true,
                    HasFPSC = true,
                    HasStirrer = true,
                    FactoryMinMaxSetTemperature = FactoryMinMaxSetTemperature,
                    MinMaxSetTemperature = m_Engine.Sensors.UserMinMaxSetTemperature,
                    MainFreq = MainsFrequency,
                    MainFreqAccepted = true,
                    IsReferenceInputBoardCalibrated = true,
                    IsSensorInputBoardCalibrated = true
                };
            }
        }

        public SettingsInfo[] SettingsList
        {
            get { return m_Slots.ToArray(); }
        }

        public void SaveSettings(int slot)
        {
            m_Slots[slot] = new SettingsInfo { Settings = CalibratorEngine.Copy(m_Engine.Config), SaveTime = DateTime.Now };
        }

        public void LoadSettings(int slot)
        {
            if (m_Slots[slot] == null)
                throw new ArgumentException("Settings slot " + slot + " is empty");
            m_Engine.Config = CalibratorEngine.Copy(m_Slots[slot].Settings);
        }

        /// <summary>
        /// Restores the user settings and the user set-point limits.
        /// </summary>
        public void SetFactoryDefaults()
        {
            m_Engine.Config = new CalibratorConfigData();
            m_Engine.Sensors.UserMinMaxSetTemperature = FactoryMinMaxSetTemperature.Copy();
        }

        public DateTime CalibrationDate { get; set; }
        public DateTime RIBCalibrationDate { get; set; }
        public DateTime SIBCalibrationDate { get; set; }
        public string SerialNumber { get; set; }

        /// <summary>
        /// The device clock runs with the machine's clock, shifted by what was last set.
        /// </summary>
        public DateTime CalibratorClock
        {
            get { return DateTime.SpecifyKind(DateTime.UtcNow + m_ClockOffset, DateTimeKind.Unspecified); }
            set { m_ClockOffset = (value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : value) - DateTime.UtcNow; }
        }

        public DateTime CalibratorTimeToUtc(DateTime localTime)
        {
            return System.TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(localTime, DateTimeKind.Unspecified), System.TimeZoneInfo.Local);
        }

        public DateTime CalibratorTimeFromUtc(DateTime utcTime)
        {
            return System.TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utcTime, DateTimeKind.Utc), System.TimeZoneInfo.Local);
        }

        public Cyrivik.Syrevo.Communication.JCDAO.TimeZoneInfo[] CalibratorAllTimeZones
        {
            get
            {
                return System.TimeZoneInfo.GetSystemTimeZones().Select((zone, index) => new Cyrivik.Syrevo.Communication.JCDAO.TimeZoneInfo
                {
                    ZoneName = zone.Id, ZoneID = index, UseDaylightTimeSaving = zone.SupportsDaylightSavingTime
                }).ToArray();
            }
        }

        public Cyrivik.Syrevo.Communication.JCDAO.TimeZoneInfo CalibratorTimeZone { get; set; }
        public CalibratorStateInfo CalibratorMode { get; set; }
        public bool SilentMode { get; set; }
        public int StirrerSpeed { get; set; }

        public TemperatureUnitType TemperatureUnit
        {
            get { return m_Engine.Config.TemperatureUnit; }
            set { m_Engine.Config.TemperatureUnit = value; }
        }

        public TemperatureSpan SlopeRate { get; set; }
        public int AccessCode { get; set; }
        public FirmwareInfo CurrentFirmware { get; private set; }
        public uint OptionCode { get; private set; }

        public TimeSpan CalibratorUptime
        {
            get { return DateTime.Now - m_Started; }
        }

        /// <summary>
        /// The device runs on the mains frequency its frequency protection allows.
        /// </summary>
        public MainsFrequencyType MainsFrequency
        {
            get { return FrequencyProtection; }
        }

        public JCDouble GlobalPIDCoefficient { get; set; }
        public PIDCollectionInfo PIDLoopParameters { get; set; }
        public FPSCRegulationFactorsInfo FPSCRegulationFactors { get; set; }
        public JCDouble CJAdjustmentCoefficient { get; set; }
        public OutputSoundSyncRelayInfo OutputSoundSyncRelay { get; set; }

        public void PlaySound(SoundType sound)
        {
            LastSound = sound;
            Console.WriteLine("Calibrator stand-in: sound " + sound);
        }

        public HWRevisionInfo HardwareRevision { get; private set; }

        public bool SetCountryProtection(UInt32 value, short code)
        {
            CountryProtection = value;
            return true;
        }

        public UInt32 CountryProtection { get; private set; }

        public bool SetSensorProtection(UInt32 value, short code)
        {
            SensorProtection = value;
            return true;
        }

        public UInt32 SensorProtection { get; private set; }

        public bool SetOptionCode(UInt32 value, short code)
        {
            OptionCode = value;
            return true;
        }

        public bool SetFrequencyProtection(MainsFrequencyType value, short code)
        {
            FrequencyProtection = value;
            return true;
        }

        public MainsFrequencyType FrequencyProtection { get; private set; }
        public int CalibrationCheckInterval { get; set; }
    }
}
