using System;

using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.Utilities;

namespace Cyrivik.Syrevo.Communication.JCEngine
{
	/// <summary>
	/// Internal interface for sensor manager.
	/// </summary>
	public interface ISensorManagerInternal : ISensorManager
	{
		/// <summary>
		/// Stored SIB Voltage Port adjustment parameters.
		/// </summary>
		InputAdjustmentInfo SibVoltagePortAdjustment { get; set; }

		/// <summary>
		/// Stored SIB Current Port adjustment parameters.
		/// </summary>
		InputAdjustmentInfo SibCurrentPortAdjustment { get; set; }

		/// <summary>
		/// Stored SIB TC Port adjustment parameters.
		/// </summary>
		InputAdjustmentInfo SibTCPortAdjustment { get; set; }

		/// <summary>
		/// Stored SIB CJC Port adjustment parameters.
		/// </summary>
		InputAdjustmentInfo SibCJCPortAdjustment { get; set; }

		/// <summary>
		/// Stored SIB RTD400 Port adjustment parameters.
		/// </summary>
		InputAdjustmentInfo SibRTD400PortAdjustment { get; set; }

		/// <summary>
		/// Stored SIB RTD4000 Port adjustment parameters.
		/// </summary>
		InputAdjustmentInfo SibRTD4000PortAdjustment { get; set; }

		/// <summary>
		/// Stored RIB XR Port adjustment parameters.
		/// </summary>
		InputAdjustmentInfo RibXRefPortAdjustment { get; set; }

		/// <summary>
		/// Stored RIB XD Port adjustment parameters.
		/// </summary>
		InputAdjustmentInfo RibXDiffPortAdjustment { get; set; }

		/// <summary>
		/// Event to be fired when the RIB XREF Port is changed.
		/// </summary>
		event MethodInvoker RibXREFPortChanged;

		/// <summary>
		/// Event to be fired when the RIB XDIFF Port is changed.
		/// </summary>
		event MethodInvoker RibXDIFFPortChanged;

		/// <summary>
		/// Rb CB port configuration
		/// </summary>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
		PortCbIREFInfo CbIREFPort { get; set; }

		/// <summary>
		/// Tc CB port configuration
		/// </summary>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
		PortCbTC1Info CbTC1Port { get; set; }

		/// <summary>
		/// Tc CB port configuration
		/// </summary>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
		PortCbTC2Info CbTC2Port { get; set; }

		/// <summary>
		/// SIB Temp Sensor status info
		/// </summary>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
		SensorTC1StatusInfo SensorTC1Status { get; }

		/// <summary>
		/// SIB Temp Sensor status info
		/// </summary>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
		SensorTC2StatusInfo SensorTC2Status { get; }

		/// <summary>
		/// CB sensor status
		/// </summary>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
		SensorCBStatusInfo SensorCBStatus { get; }

		/// <summary>
		/// CJ Ambient sensor status
		/// </summary>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
		SensorCJAmbientStatusInfo SensorCJAmbientStatus { get; }

		/// <summary>
		/// Stores the raw value of the regulator
		/// </summary>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.ZalmerioCalcOnly)]
		RegulatorRawDataInfo RegulatorRawData { get; }

		/// <summary>
		/// Rib A/D Converter raw and converted value.
		/// </summary>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
		RIBADConverterInfo RIBADConverter { get; }

		/// <summary>
		/// Event to be fired when the Temperature SET Command is sent.
		/// </summary>
		event MethodInvoker SETTemperatureChanged;

		/// <summary>
		/// Triac info
		/// </summary>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
		TriacInfo Triac { get; }

		/// <summary>
		/// Temperature control info
		/// </summary>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
		TemperatureControlInfo TemperatureControl { get; }

		/// <summary>
		/// Start service data collection for selected type
		/// </summary>
		/// <param name="types">Select service type to be collected</param>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
		void StartServiceDataCollection(ServiceCollectionTypes[] types);

		/// <summary>
		/// Stop service data collection for selected type
		/// </summary>
		/// <param name="types">Select service type to stop collection</param>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
		void StopServiceDataCollection(ServiceCollectionTypes[] types);

		/// <summary>
		/// SibA/D Converter info
		/// </summary>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
		SIBADConverterInfo SIBADConverter { get; }

		/// <summary>
		/// Cb A/D Converter info
		/// </summary>
		[InterfaceStatus(InterfaceStatusAttribute.Status.Done, 2, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
		CBADConverterInfo CBADConverter { get; }
	}
}
