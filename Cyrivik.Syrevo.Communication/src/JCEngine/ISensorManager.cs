using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.Utilities;

namespace Cyrivik.Syrevo.Communication.JCEngine
{
    /// <summary>
    /// Defines methods to communicate with the Sensors.
    /// </summary>
    public interface ISensorManager
    {
        /// <summary>
        /// Gets the live sensors.
        /// </summary>
        /// <value>
        /// The live sensors.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        LogicalSensorsInfo LiveSensors
        {
            // Get-only snapshot type; the port properties below are where individual inputs are
            // configured.
            get;
        }

        /// <summary>
        /// Gets or sets the number of set decimals.
        /// </summary>
        /// <value>
        /// The number of set decimals.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        int NumberOfSetDecimals
        {
            // The four decimal counts are independent ints, and no range or relation between them
            // is declared here.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of read decimals.
        /// </summary>
        /// <value>
        /// The number of read decimals.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        int NumberOfReadDecimals
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of true decimals.
        /// </summary>
        /// <value>
        /// The number of true decimals.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        int NumberOfTrueDecimals
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of sensor decimals.
        /// </summary>
        /// <value>
        /// The number of sensor decimals.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        int NumberOfSensorDecimals
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [sensor convert to temperature].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [sensor convert to temperature]; otherwise, <c>false</c>.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        bool SensorConvertToTemperature
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [x ref convert to temperature].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [x ref convert to temperature]; otherwise, <c>false</c>.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        bool XRefConvertToTemperature
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the temperature.
        /// </summary>
        /// <value>
        /// The temperature.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        Temperature SETTemperature
        {
            // The set point is a Temperature value, so its unit travels with it rather than
            // depending on TemperatureUnit alone.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the returned SIB voltages.
        /// </summary>
        /// <value>
        /// The Sib voltage port.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        PortSibVoltageInfo SibVoltagePort
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SIB currents.
        /// </summary>
        /// <value>
        /// The Sib current port.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        PortSibCurrentInfo SibCurrentPort
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SIB thermocouple.
        /// </summary>
        /// <value>
        /// The Sib TC port.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        PortSibTCInfo SibTCPort
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SIB RTD.
        /// </summary>
        /// <value>
        /// The Sib RTD port.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        PortSibRTDInfo SibRTDPort
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the RIB external refence.
        /// </summary>
        /// <value>
        /// The Rib XREF port.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        PortRibXREFInfo RibXREFPort
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the RIB difference external reference.
        /// </summary>
        /// <value>
        /// The Rib XDIFF port.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        PortRibXDIFFInfo RibXDIFFPort
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the user minimum maximum set temperature.
        /// </summary>
        /// <value>
        /// The user minimum maximum set temperature.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        MinMaxTemperatureInfo UserMinMaxSetTemperature
        {
            // Settable by the user, whereas FactoryMinMaxSetTemperature below is read-only and
            // uses the same MinMaxTemperatureInfo type.
            get;
            set;
        }

        /// <summary>
        /// Gets the factory minimum maximum set temperature.
        /// </summary>
        /// <value>
        /// The factory minimum maximum set temperature.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.NotDone, -1, "-", InterfaceStatusAttribute.UIStatus.NotImplemented )]
        MinMaxTemperatureInfo FactoryMinMaxSetTemperature
        {
            get;
        }

        /// <summary>
        /// Gets the SUT sensor list.
        /// </summary>
        /// <value>
        /// The SUT sensor list.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        Sensor[] SUTSensorList
        {
            // The list returns Sensor objects, but the selection is made by string in
            // SensorUnderTest, so names must match an entry from this list.
            get;
        }

        /// <summary>
        /// Gets or sets the sensor under test.
        /// </summary>
        /// <value>
        /// The sensor under test.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        string SensorUnderTest
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SIB port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        SensorType SibPort
        {
            // The SIB port is selected by SensorType, so each port type pairs with one of the
            // Sib*Port properties above.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use external reference sensor].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use external reference sensor]; otherwise, <c>false</c>.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        bool UseExternalReferenceSensor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable set follows xref].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable set follows xref]; otherwise, <c>false</c>.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        bool EnableSetFollowsXREF
        {
            // The XREF and XDIFF follow flags are separate booleans; nothing in this contract
            // stops both from being set at once.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable set follows XDIFF].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable set follows XDIFF]; otherwise, <c>false</c>.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        bool EnableSetFollowsXDIFF
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the stability setup.
        /// </summary>
        /// <value>The stability setup.</value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        StabilitySetupInfo StabilitySetup
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [sensor visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [sensor visible]; otherwise, <c>false</c>.
        /// </value>
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        bool SensorVisible
        {
            get;
            set;
        }
    }
}
