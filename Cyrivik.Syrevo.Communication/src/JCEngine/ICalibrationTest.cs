/*
 * Declares the calibration-test contract. Commands carrying a temperature drive the test, and the
 * current work order, result and status are exposed. Work orders and their results are added or
 * deleted by Guid. The internal variant adds a status-change event, a partial work-order setup,
 * and the work orders and result arrays for auto-step and switch tests.
 */
using System;
using Cyrivik.Syrevo.Communication.JCDAO;
using System.Xml.Serialization;
using Cyrivik.Syrevo.Communication.Telegrams;
using Cyrivik.Syrevo.Communication.Utilities;

namespace Cyrivik.Syrevo.Communication.JCEngine
{
    public interface ICalibrationTest
    {
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
        void CalibrationTestCommand(CalibrationTestCmd cmd, Temperature temp);
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
        Guid CurrentWorkOrder { get; set; }
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
        CalibrationTestResultInfo CurrentResult { get; set; }
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
        CalibrationTestStatus Status { get; }
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
        void WorkorderAdd(WorkOrderInfo workorder);
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
        void WorkorderDelete(Guid workorderId);
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
        void DeleteAllWorkorderResults(Guid workorderId);
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
        void WorkorderDeleteResult(Guid ID, int Index);
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
        WorkOrderInfo[] Workorders { get; }
    }
    public interface ICalibrationTestInternal : ICalibrationTest
    {
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
        event MethodInvoker CalibrationTestStatusChanged;
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
        WorkOrderInfo SetupPartialWorkOrder(WorkOrderInfo value);
        WorkOrderInfo AutoStepWorkOrder { get; }
        WorkOrderInfo SwitchTestWorkOrder { get; }
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
        WorkOrderInfo[] AutoStepResults { get; }
        [InterfaceStatus(InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.Implemented)]
        WorkOrderInfo[] SwitchTestResults { get; }
    }
}
