/*
 * Declares the access contract: log on and off, ask whether logged on, and get or set a Local or
 * Remote mode, each member tagged with InterfaceStatus. The internal variant adds an event for
 * remote-status changes.
 */
using System.IO.Ports;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.Utilities;
using Cyrivik.Syrevo.Communication.Telegrams;

namespace Cyrivik.Syrevo.Communication.JCEngine
{
    public interface IAccessManager
    {
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.ZalmerioCalcOnly)]
        bool LogOn();
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.ZalmerioCalcOnly)]
        void LogOff();
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.ZalmerioCalcOnly)]
        bool IsLoggedOn { get; }
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.ZalmerioCalcOnly)]
        RemoteModeType Mode { get; set; }
    }
    public interface IAccessManagerInternal : IAccessManager
    {
        /// <summary>
        /// MethodInvoker passes no arguments, so handlers read Mode or IsLoggedOn to learn the new
        /// state.
        /// </summary>
        event MethodInvoker RemoteStatusChanged;
    }
}
