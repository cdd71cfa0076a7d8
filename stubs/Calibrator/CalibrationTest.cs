// Stand-in for the calibrator device: its calibration test manager, which keeps the work orders,
// their results and the test state.
using System;
using System.Collections.Generic;
using System.Linq;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.JCEngine;
using Cyrivik.Syrevo.Communication.Utilities;

namespace CalibratorStandIn
{
    public class CalibrationTest : ICalibrationTestInternal
    {
        private readonly CalibratorEngine m_Engine;
        private readonly List<WorkOrderInfo> m_Workorders = new List<WorkOrderInfo>();

        public CalibrationTest(CalibratorEngine engine)
        {
            m_Engine = engine;
            Status = new CalibrationTestStatus { State = CalibrationTestState.NotRunning };
        }

        public event MethodInvoker CalibrationTestStatusChanged;

        public CalibrationTestCmd? LastCommand { get; private set; }

        /// <summary>
        /// Start runs the current work order, Stop ends it, Next and Prev move between steps.
        /// </summary>
        public void CalibrationTestCommand(CalibrationTestCmd cmd, Temperature temp)
        {
            LastCommand = cmd;
            switch (cmd)
            {
                case CalibrationTestCmd.Start:
                    Status = new CalibrationTestStatus { State = CalibrationTestState.Running, Step = 0 };
                    m_Engine.Calibrator.CalibratorMode.CalibratorState = CalibratorStateType.Calibration;
                    break;
                case CalibrationTestCmd.Stop:
                    Status = new CalibrationTestStatus { State = CalibrationTestState.Stopped, Step = Status.Step };
                    m_Engine.Calibrator.CalibratorMode.CalibratorState = CalibratorStateType.Idle;
                    break;
                case CalibrationTestCmd.Next:
                    Status.Step++;
                    break;
                case CalibrationTestCmd.Prev:
                    Status.Step = Math.Max(0, Status.Step - 1);
                    break;
            }
            CalibratorEngine.Raise(CalibrationTestStatusChanged);
        }

        public Guid CurrentWorkOrder { get; set; }
        public CalibrationTestResultInfo CurrentResult { get; set; }
        public CalibrationTestStatus Status { get; private set; }

        public void WorkorderAdd(WorkOrderInfo workorder)
        {
            m_Workorders.RemoveAll(w => w.UniqueID == workorder.UniqueID);
            m_Workorders.Add(workorder);
        }

        public void WorkorderDelete(Guid workorderId)
        {
            m_Workorders.RemoveAll(w => w.UniqueID == workorderId);
        }

        private WorkOrderInfo Find(Guid workorderId)
        {
            var workorder = m_Workorders.FirstOrDefault(w => w.UniqueID == workorderId);
            if (workorder == null)
                throw new ArgumentException("No work order " + workorderId);
            return workorder;
        }

        public void DeleteAllWorkorderResults(Guid workorderId)
        {
            Find(workorderId).CalibrationResults = null;
        }

        public void WorkorderDeleteResult(Guid ID, int Index)
        {
            var results = Find(ID).CalibrationResults;
            var list = results.CalibrationTestResults.ToList();
            list.RemoveAt(Index);
            results.CalibrationTestResults = list.ToArray();
        }

        public WorkOrderInfo[] Workorders
        {
            get { return m_Workorders.ToArray(); }
        }

        /// <summary>
        /// Gives a new partial work order its identity and makes it the current one.
        /// </summary>
        public WorkOrderInfo SetupPartialWorkOrder(WorkOrderInfo value)
        {
            if (value.UniqueID == Guid.Empty)
                value.UniqueID = Guid.NewGuid();
            WorkorderAdd(value);
            CurrentWorkOrder = value.UniqueID;
            return value;
        }

        private WorkOrderInfo[] OfType(CalibrationTestType type)
        {
            return m_Workorders.Where(w => w.TestType == type).ToArray();
        }

        public WorkOrderInfo AutoStepWorkOrder { get { return OfType(CalibrationTestType.AutoStep).LastOrDefault(); } }
        public WorkOrderInfo SwitchTestWorkOrder { get { return OfType(CalibrationTestType.SwitchTest).LastOrDefault(); } }
        public WorkOrderInfo[] AutoStepResults { get { return OfType(CalibrationTestType.AutoStep).Where(w => w.CalibrationResults != null).ToArray(); } }
        public WorkOrderInfo[] SwitchTestResults { get { return OfType(CalibrationTestType.SwitchTest).Where(w => w.CalibrationResults != null).ToArray(); } }
    }
}
