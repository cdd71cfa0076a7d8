/*
 * Groups engine-wide operations kept off the COM-visible client: close and reconnect, firmware
 * upgrade, state and system-event reporting, network and locale settings, and hardware self-tests.
 * Callers reach it through IZalmerioEngineInternal.Internal.
 */
using System;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.Utilities;

namespace Cyrivik.Syrevo.Communication.JCEngine
{
    internal interface IInternal
    {
        void Close();

        bool IsFirmwareAvailable
        {
            get;
        }

        FirmwareInfo AvailableFirmware
        {
            get;
        }

        bool StartFirmwareUpgrade();

        /// <summary>
        /// StateChanged passes no arguments, so handlers must read State to learn the new value.
        /// </summary>
        event MethodInvoker StateChanged;

        SyrevoState State
        {
            get;
        }

        SystemEvent[] AllCurrentEvents
        {
            get;
        }

        /// <summary>
        /// OnNewSystemEvent delivers one SystemEvent per raise, while AllCurrentEvents returns them
        /// as an array on demand.
        /// </summary>
        event EventHandler<GenericEventArgs<SystemEvent>> OnNewSystemEvent;

        /// <summary>
        /// PackageAvailableEvent carries the same FirmwareInfo type that AvailableFirmware returns.
        /// </summary>
        event EventHandler<GenericEventArgs<FirmwareInfo>> PackageAvailableEvent;

        event EventHandler<GenericEventArgs<RemovableDeviceInfo>> RemovableDeviceEvent;

        event EventHandler<GenericEventArgs<string>> IpChangedEvent;

        DebugInfo Debug
        {
            get;
        }

        event MethodInvoker ControlBoardReady;

        NetworkConfigurationInfo NetworkConfiguration
        {
            get;
            set;
        }

        HardwareTestStorageResult HardwareTestStorage( HardwareTestStorageType hardwareUnderTest );

        bool HardwareTestGateway();

        void TestSyncRelay();

        event EventHandler<ControlBoardErrorEventArgs> ControlBoardError;

        void DoStartupChecks();

        int LocaleLCID
        {
            get;
            set;
        }

        bool IsPTC
        {
            get;
            set;
        }

        void Reconnect();
    }
}
