/*
 * Exposes the calibrator's sensor settings and readings as properties over a client connection,
 * and holds none of the data itself. Each getter submits a get request named by a telegram type
 * and returns the Value of the typed reply. Each setter wraps the new value in a new telegram of
 * that same type and submits it as a set request. The constructor registers three telegram types
 * as notifications and turns them into parameterless events. Two methods submit call requests that
 * start or stop service data collection. Nothing is cached, so every read goes back to the client
 * and may differ from the last value written.
 */
namespace Cyrivik.Syrevo.Communication.JCEngine
{
    using System;
    using Telegrams;
    using Telegrams.JCAPI.SensorManager;

    using Utilities;
    using Cyrivik.Syrevo.Communication.JCDAO;
    ///<summary>
    ///the client interface to the sensor manager
    ///</summary>
    internal class ClientSensorManager : DorleTiaClientContainer, ISensorManagerInternal
    {
        /// <summary>
        /// The handlers are registered before the constructor returns, so a notification can arrive
        /// before anyone has subscribed. Each registration is keyed by a telegram type through
        /// typeof. The telegram passed to a handler is never read, so whatever it carries is
        /// dropped here.
        /// </summary>
        public ClientSensorManager(DorleTiaClient client)
            : base(client)
        {
            // The class also declares an event named RibXREFPortChanged, but typeof accepts only a
            // type. The name here therefore resolves to the telegram class, not to the event.
            client.RegisterEventHandler(typeof(RibXREFPortChanged), delegate(Telegram telegram)
            {
                // The event is read once, so the call is skipped when nothing is subscribed, even
                // if the last handler is removed on another thread meanwhile.
                RibXREFPortChanged?.Invoke();
            });
            // Pairs the RibXDIFFPortChanged telegram with the event of the same name. Subscribers
            // get no data and must read RibXDIFFPort to see the new settings.
            client.RegisterEventHandler(typeof(RibXDIFFPortChanged), delegate(Telegram telegram)
            {
                RibXDIFFPortChanged?.Invoke();
            });
            // Raised only when the client delivers this telegram. Handlers should read
            // SETTemperature again, which submits a new get request.
            client.RegisterEventHandler(typeof(SETTemperatureChanged), delegate(Telegram telegram)
            {
                SETTemperatureChanged?.Invoke();
            });
        }

        ///<summary>
        ///Get the sensors that are available in the calibrator and the ranges for the temperature derived at a specific SetPoint
        ///</summary>
        ///<value>The LiveSensors</value>
        public LogicalSensorsInfo LiveSensors
        {
            // There is no setter, so this class never sends a set request for LiveSensors.
            get
            {
                // The generic argument is read as a type, so it names the telegram class and not
                // this property, even though both share the name. The Value of the reply is
                // returned unchanged, with no check.
                TelegramValue<LogicalSensorsInfo> telegram = this.Client.SubmitGetRequestTelegram<LiveSensors>();
                return telegram.Value;
            }
        }
        /// <summary>
        /// Number of decimals to show to the user
        /// </summary>
        public int NumberOfSetDecimals
        {
            get
            {
                // The reply is not stored. Reading this twice sends two get requests.
                TelegramValue<int> telegram = this.Client.SubmitGetRequestTelegram<NumberOfSetDecimals>();
                return telegram.Value;
            }
            set
            {
                // A new telegram object is built on every write, so no telegram instance is shared
                // between calls. The int is sent without a range check, so for example -1 reaches
                // the client as it is.
                this.Client.SubmitSetRequestTelegram(new NumberOfSetDecimals { Value = value });
            }
        }

        ///<summary>
        ///Number of decimals to show to the user
        ///</summary>
        ///<value>The NumberOfReadDecimals</value>
        public int NumberOfReadDecimals
        {
            get
            {
                // The Read, True and Sensor decimal counts follow the same get/set pattern as the
                // Set count, but each uses its own telegram type. Setting one count sends no
                // request for the others.
                TelegramValue<int> telegram = this.Client.SubmitGetRequestTelegram<NumberOfReadDecimals>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new NumberOfReadDecimals { Value = value });
            }
        }

        ///<summary>
        ///Number of decimals to show to the user
        ///</summary>
        ///<value>The NumberOfTrueDecimals</value>
        public int NumberOfTrueDecimals
        {
            get
            {
                TelegramValue<int> telegram = this.Client.SubmitGetRequestTelegram<NumberOfTrueDecimals>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new NumberOfTrueDecimals { Value = value });
            }
        }

        ///<summary>
        ///Number of decimals to show to the user
        ///</summary>
        ///<value>The NumberOfSensorDecimals</value>
        public int NumberOfSensorDecimals
        {
            get
            {
                TelegramValue<int> telegram = this.Client.SubmitGetRequestTelegram<NumberOfSensorDecimals>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new NumberOfSensorDecimals { Value = value });
            }
        }
        /// <summary>
        /// A bool flag with its own telegram type. It is separate from XRefConvertToTemperature,
        /// and setting one sends nothing for the other.
        /// </summary>
        public bool SensorConvertToTemperature
        {
            get
            {
                TelegramValue<bool> telegram = this.Client.SubmitGetRequestTelegram<SensorConvertToTemperature>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SensorConvertToTemperature { Value = value });
            }
        }
        public bool XRefConvertToTemperature
        {
            get
            {
                TelegramValue<bool> telegram = this.Client.SubmitGetRequestTelegram<XRefConvertToTemperature>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new XRefConvertToTemperature { Value = value });
            }
        }
        ///<summary>
        ///Gets/Sets the setTemperature
        ///</summary>
        ///<value>The SETTemperature</value>
        public Temperature SETTemperature
        {
            get
            {
                // Returns whatever Temperature the reply holds. No conversion or rounding with the
                // decimal counts is done here.
                TelegramValue<Temperature> telegram = this.Client.SubmitGetRequestTelegram<SETTemperature>();
                return telegram.Value;
            }
            set
            {
                // Writing here does not raise SETTemperatureChanged in this class. That event
                // fires only when the client delivers the notification telegram.
                this.Client.SubmitSetRequestTelegram(new SETTemperature { Value = value });
            }
        }
        /// <summary>
        /// All the Sib and Rib port adjustment properties carry InputAdjustmentInfo. Only the
        /// telegram type in the type argument decides which port's adjustment is read or written. A
        /// copied block with the wrong type argument would still compile.
        /// </summary>
        public InputAdjustmentInfo SibVoltagePortAdjustment
        {
            get
            {
                TelegramValue<InputAdjustmentInfo> telegram = this.Client.SubmitGetRequestTelegram<SibVoltagePortAdjustment>();
                return telegram.Value;
            }

            set
            {
                this.Client.SubmitSetRequestTelegram(new SibVoltagePortAdjustment { Value = value });
            }
        }

        ///<summary>
        ///Gets the sibCurrentPortAdjustment
        ///</summary>
        ///<value>The SibCurrentPortAdjustment</value>
        public InputAdjustmentInfo SibCurrentPortAdjustment
        {
            get
            {
                TelegramValue<InputAdjustmentInfo> telegram = this.Client.SubmitGetRequestTelegram<SibCurrentPortAdjustment>();
                return telegram.Value;
            }
            // This property can also be written: the setter submits a SibCurrentPortAdjustment
            // telegram, like the other adjustment properties do.
            set
            {
                this.Client.SubmitSetRequestTelegram(new SibCurrentPortAdjustment { Value = value });
            }
        }

        public InputAdjustmentInfo SibTCPortAdjustment
        {
            get
            {
                TelegramValue<InputAdjustmentInfo> telegram = this.Client.SubmitGetRequestTelegram<SibTCPortAdjustment>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SibTCPortAdjustment { Value = value });
            }
        }

        public InputAdjustmentInfo SibCJCPortAdjustment
        {
            get
            {
                TelegramValue<InputAdjustmentInfo> telegram = this.Client.SubmitGetRequestTelegram<SibCJCPortAdjustment>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SibCJCPortAdjustment { Value = value });
            }
        }

        /// <summary>
        /// Differs from SibRTD4000PortAdjustment only in its telegram type. Both share
        /// InputAdjustmentInfo as the value.
        /// </summary>
        public InputAdjustmentInfo SibRTD400PortAdjustment
        {
            get
            {
                TelegramValue<InputAdjustmentInfo> telegram = this.Client.SubmitGetRequestTelegram<SibRTD400PortAdjustment>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SibRTD400PortAdjustment { Value = value });
            }
        }
        public InputAdjustmentInfo SibRTD4000PortAdjustment
        {
            get
            {
                TelegramValue<InputAdjustmentInfo> telegram = this.Client.SubmitGetRequestTelegram<SibRTD4000PortAdjustment>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SibRTD4000PortAdjustment { Value = value });
            }
        }

        public InputAdjustmentInfo RibXRefPortAdjustment
        {
            get
            {
                TelegramValue<InputAdjustmentInfo> telegram = this.Client.SubmitGetRequestTelegram<RibXRefPortAdjustment>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new RibXRefPortAdjustment { Value = value });
            }
        }

        public InputAdjustmentInfo RibXDiffPortAdjustment
        {
            get
            {
                TelegramValue<InputAdjustmentInfo> telegram = this.Client.SubmitGetRequestTelegram<RibXDiffPortAdjustment>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new RibXDiffPortAdjustment { Value = value });
            }
        }

        /// <summary>
        /// Unlike the adjustments, each port property uses a value type specific to its port. The
        /// whole info object is sent on every write.
        /// </summary>
        public PortSibVoltageInfo SibVoltagePort
        {
            get
            {
                TelegramValue<PortSibVoltageInfo> telegram = this.Client.SubmitGetRequestTelegram<SibVoltagePort>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SibVoltagePort { Value = value });
            }
        }

        public PortSibCurrentInfo SibCurrentPort
        {
            get
            {
                TelegramValue<PortSibCurrentInfo> telegram = this.Client.SubmitGetRequestTelegram<SibCurrentPort>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SibCurrentPort { Value = value });
            }
        }

        public PortSibTCInfo SibTCPort
        {
            get
            {
                TelegramValue<PortSibTCInfo> telegram = this.Client.SubmitGetRequestTelegram<SibTCPort>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SibTCPort { Value = value });
            }
        }
        /// <summary>
        /// One PortSibRTDInfo object covers the RTD port. The RTD400 and RTD4000 adjustments are
        /// still reached through separate properties.
        /// </summary>
        public PortSibRTDInfo SibRTDPort
        {
            get
            {
                TelegramValue<PortSibRTDInfo> telegram = this.Client.SubmitGetRequestTelegram<SibRTDPort>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SibRTDPort { Value = value });
            }
        }

        public PortRibXREFInfo RibXREFPort
        {
            get
            {
                TelegramValue<PortRibXREFInfo> telegram = this.Client.SubmitGetRequestTelegram<RibXREFPort>();
                return telegram.Value;
            }
            // Setting the port here does not raise RibXREFPortChanged locally. That event comes
            // only from a telegram routed through the constructor's handler.
            set
            {
                this.Client.SubmitSetRequestTelegram(new RibXREFPort { Value = value });
            }
        }

        /// <summary>
        /// A field-like event raised only by the handler registered in the constructor.
        /// MethodInvoker passes no arguments, so subscribers read RibXREFPort to get the current
        /// state.
        /// </summary>
        public event MethodInvoker RibXREFPortChanged;

        public PortRibXDIFFInfo RibXDIFFPort
        {
            get
            {
                TelegramValue<PortRibXDIFFInfo> telegram = this.Client.SubmitGetRequestTelegram<RibXDIFFPort>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new RibXDIFFPort { Value = value });
            }
        }

        /// <summary>
        /// Raised from the RibXDIFFPortChanged handler. Subscribers read RibXDIFFPort to get the
        /// new state.
        /// </summary>
        public event MethodInvoker RibXDIFFPortChanged;

        public PortCbIREFInfo CbIREFPort
        {
            get
            {
                TelegramValue<PortCbIREFInfo> telegram = this.Client.SubmitGetRequestTelegram<CbIREFPort>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new CbIREFPort { Value = value });
            }
        }

        public PortCbTC1Info CbTC1Port
        {
            get
            {
                TelegramValue<PortCbTC1Info> telegram = this.Client.SubmitGetRequestTelegram<CbTC1Port>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new CbTC1Port { Value = value });
            }
        }

        public PortCbTC2Info CbTC2Port
        {
            get
            {
                TelegramValue<PortCbTC2Info> telegram = this.Client.SubmitGetRequestTelegram<CbTC2Port>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new CbTC2Port { Value = value });
            }
        }
        public MinMaxTemperatureInfo UserMinMaxSetTemperature
        {
            get
            {
                TelegramValue<MinMaxTemperatureInfo> telegram = this.Client.SubmitGetRequestTelegram<UserMinMaxSetTemperature>();
                return telegram.Value;
            }
            // Writable counterpart of FactoryMinMaxSetTemperature. This class does not check the
            // value against the factory limits or against SETTemperature before sending it.
            set
            {
                this.Client.SubmitSetRequestTelegram(new UserMinMaxSetTemperature { Value = value });
            }
        }

        /// <summary>
        /// Read-only here: the factory limits can be fetched, but no set request exists for them in
        /// this class.
        /// </summary>
        public MinMaxTemperatureInfo FactoryMinMaxSetTemperature
        {
            get
            {
                TelegramValue<MinMaxTemperatureInfo> telegram = this.Client.SubmitGetRequestTelegram<FactoryMinMaxSetTemperature>();
                return telegram.Value;
            }
        }
        public Sensor[] SUTSensorList
        {
            get
            {
                // The array from the reply is returned without being copied by this class. Each
                // read fetches a new list.
                TelegramValue<Sensor[]> telegram = this.Client.SubmitGetRequestTelegram<SUTSensorList>();
                return telegram.Value;
            }
        }
        /// <summary>
        /// gets or sets the 'SUT' sensor
        /// </summary>
        public String SensorUnderTest
        {
            get
            {
                TelegramValue<String> telegram = this.Client.SubmitGetRequestTelegram<SensorUnderTest>();
                return telegram.Value;
            }
            // The string is sent as given. It is not checked against SUTSensorList here, so an
            // empty or unknown name reaches the client unchanged.
            set
            {
                this.Client.SubmitSetRequestTelegram(new SensorUnderTest { Value = value });
            }
        }
        public SensorType SibPort
        {
            get
            {
                TelegramValue<SensorType> telegram = this.Client.SubmitGetRequestTelegram<SibPort>();
                return telegram.Value;
            }
            // Sends a SensorType value selecting the Sib port setting. No check is done against
            // the port info properties.
            set
            {
                this.Client.SubmitSetRequestTelegram(new SibPort { Value = value });
            }
        }
        ///<value>The UseExternalReferenceSensor</value>
        public bool UseExternalReferenceSensor
        {
            get
            {
                TelegramValue<bool> telegram = this.Client.SubmitGetRequestTelegram<UseExternalReferenceSensor>();
                return telegram.Value;
            }
            // A separate flag with its own telegram type. This class does not tie it to
            // EnableSetFollowsXREF or EnableSetFollowsXDIFF.
            set
            {
                this.Client.SubmitSetRequestTelegram(new UseExternalReferenceSensor { Value = value });
            }
        }
        public bool EnableSetFollowsXREF
        {
            get
            {

                TelegramValue<bool> telegram = this.Client.SubmitGetRequestTelegram<EnableSetFollowsXREF>();
                return telegram.Value;
            }
            // EnableSetFollowsXREF and EnableSetFollowsXDIFF are independent requests. Setting one
            // sends nothing for the other, so both can be set true from this side.
            set
            {
                this.Client.SubmitSetRequestTelegram(new EnableSetFollowsXREF { Value = value });

            }
        }
        public bool EnableSetFollowsXDIFF
        {
            get
            {
                TelegramValue<bool> telegram = this.Client.SubmitGetRequestTelegram<EnableSetFollowsXDIFF>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new EnableSetFollowsXDIFF { Value = value });
            }
        }

        ///<summary>
        ///Gets or sets StabilitySetup data
        ///</summary>
        ///<value>The StabilitySetup</value>
        public StabilitySetupInfo StabilitySetup
        {

            get
            {
                TelegramValue<StabilitySetupInfo> telegram = this.Client.SubmitGetRequestTelegram<StabilitySetup>();
                return telegram.Value;
            }
            // The whole StabilitySetupInfo is sent in one telegram. To change one field, read the
            // object, modify it and write it back.
            set
            {
                this.Client.SubmitSetRequestTelegram(new StabilitySetup { Value = value });
            }
        }

        ///<summary>
        ///Gets the sensorTC1Status
        ///</summary>
        ///<value>The SensorTC1Status</value>
        public SensorTC1StatusInfo SensorTC1Status
        {
            get
            {
                TelegramValue<SensorTC1StatusInfo> telegram = this.Client.SubmitGetRequestTelegram<SensorTC1Status>();
                return telegram.Value;
            }
            // Status objects are written back as whole objects, not field by field. A caller
            // changing one field should read, modify and write the full SensorTC1StatusInfo.
            set
            {
                this.Client.SubmitSetRequestTelegram(new SensorTC1Status { Value = value });
            }

        }
        ///<value>The SensorTC2Status</value>
        public SensorTC2StatusInfo SensorTC2Status
        {
            get
            {
                TelegramValue<SensorTC2StatusInfo> telegram = this.Client.SubmitGetRequestTelegram<SensorTC2Status>();
                return telegram.Value;
            }
            // Same whole-object write as SensorTC1Status, using its own telegram type for the TC2
            // status.
            set
            {
                this.Client.SubmitSetRequestTelegram(new SensorTC2Status { Value = value });
            }
        }

        ///<value>The SensorCBStatus</value>
        public SensorCBStatusInfo SensorCBStatus
        {
            get
            {
                TelegramValue<SensorCBStatusInfo> telegram = this.Client.SubmitGetRequestTelegram<SensorCBStatus>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SensorCBStatus { Value = value });
            }
        }
        ///<value>The SensorCJAmbientStatus</value>
        public SensorCJAmbientStatusInfo SensorCJAmbientStatus
        {
            get
            {
                TelegramValue<SensorCJAmbientStatusInfo> telegram = this.Client.SubmitGetRequestTelegram<SensorCJAmbientStatus>();
                return telegram.Value;
            }
            set
            {
                this.Client.SubmitSetRequestTelegram(new SensorCJAmbientStatus { Value = value });
            }
        }


        ///<value>The RegulatorRawData</value>
        public RegulatorRawDataInfo RegulatorRawData
        {
            // Read-only, with no setter. Every read submits a new get request.
            get
            {
                TelegramValue<RegulatorRawDataInfo> telegram = this.Client.SubmitGetRequestTelegram<RegulatorRawData>();
                return telegram.Value;
            }
        }

        public RIBADConverterInfo RIBADConverter
        {
            // The three AD converter properties are read-only, and each read is a separate
            // request. Reading all three issues three requests, so their values may come from
            // different moments.
            get
            {
                TelegramValue<RIBADConverterInfo> telegram = this.Client.SubmitGetRequestTelegram<RIBADConverter>();
                return telegram.Value;
            }
        }
        public SIBADConverterInfo SIBADConverter
        {
            get
            {
                TelegramValue<SIBADConverterInfo> telegram = this.Client.SubmitGetRequestTelegram<SIBADConverter>();
                return telegram.Value;
            }
        }
        public CBADConverterInfo CBADConverter
        {
            get
            {
                TelegramValue<CBADConverterInfo> telegram = this.Client.SubmitGetRequestTelegram<CBADConverter>();
                return telegram.Value;
            }
        }

        public TriacInfo Triac
        {
            // Read-only snapshot. Every access asks the client again, and nothing is kept here.
            get
            {
                TelegramValue<TriacInfo> telegram = this.Client.SubmitGetRequestTelegram<Triac>();
                return telegram.Value;
            }
        }

        public TemperatureControlInfo TemperatureControl
        {
            // Read-only. TemperatureControlInfo is fetched on each access, never stored.
            get
            {
                TelegramValue<TemperatureControlInfo> telegram = this.Client.SubmitGetRequestTelegram<TemperatureControl>();
                return telegram.Value;
            }
        }

        public bool SensorVisible
        {
            get
            {
                TelegramValue<bool> telegram = this.Client.SubmitGetRequestTelegram<SensorVisible>();
                return telegram.Value;
            }
            // A plain bool round trip like the other flags. Setting it triggers no event here.
            set
            {
                this.Client.SubmitSetRequestTelegram(new SensorVisible { Value = value});
            }
        }
        /// <summary>
        /// Uses the call request path, not the set path. The types are arguments to an operation,
        /// and there is no matching getter. The array is passed as given, so an empty or null array
        /// reaches the client unchanged.
        /// </summary>
        public void StartServiceDataCollection(ServiceCollectionTypes[] types)
        {
            this.Client.SubmitCallRequestTelegram(new StartServiceDataCollection { Value = types });
        }
        /// <summary>
        /// Takes its own array, so the types stopped need not match those started. This class keeps
        /// no record of which collections are running.
        /// </summary>
        public void StopServiceDataCollection(ServiceCollectionTypes[] types)
        {
            this.Client.SubmitCallRequestTelegram(new StopServiceDataCollection { Value = types });
        }
        /// <summary>
        /// Raised only from the SETTemperatureChanged handler in the constructor. It carries no
        /// value, so handlers read SETTemperature to get one.
        /// </summary>
        public event MethodInvoker SETTemperatureChanged;
    }


}
