/*
 * Drives calibration tests on the remote side through the DorleTiaClient, one telegram per member
 * call. Work orders are listed, added and deleted, results are read or removed, commands are sent,
 * and the current work order and current result are read or set. Properties send a fresh get
 * request on every read, so the array properties return newly received arrays each time. A
 * CalibrationTestStatusChanged telegram raises the parameterless event of the same name. The event
 * carries no data; Status gives the current state and step.
 */
using System;

using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest;
using Cyrivik.Syrevo.Communication.Utilities;

namespace Cyrivik.Syrevo.Communication.JCEngine
{
    internal class ClientCalibrationTest : DorleTiaClientContainer, ICalibrationTestInternal
    {
        public event MethodInvoker CalibrationTestStatusChanged;

        public ClientCalibrationTest(DorleTiaClient client) : base(client)
        { client.RegisterEventHandler(typeof(Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.CalibrationTestStatusChanged), telegram => { CalibrationTestStatusChanged?.Invoke(); }); }

        /// <summary>
        /// Sent as a call request whose reply comes back as a WorkOrderInfo, unlike the void calls
        /// below, which ignore their replies.
        /// </summary>
        public Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo SetupPartialWorkOrder(WorkOrderInfo value) { return Client.SubmitCallRequestTelegram<Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo>(new Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.SetupPartialWorkOrder { Value = value }); }

        public Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo AutoStepWorkOrder { get { return Client.SubmitGetRequestTelegram<Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.AutoStepWorkOrder>().Value; } }

        public Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo SwitchTestWorkOrder { get { return Client.SubmitGetRequestTelegram<Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.SwitchTestWorkOrder>().Value; } }

        /// <summary>
        /// Each read fetches the results again, so two reads can return different arrays if results
        /// change remotely.
        /// </summary>
        public Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo[] AutoStepResults { get { return Client.SubmitGetRequestTelegram<Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.AutoStepResults>().Value; } }

        public Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo[] SwitchTestResults { get { return Client.SubmitGetRequestTelegram<Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.SwitchTestResults>().Value; } }

        public void CalibrationTestCommand(CalibrationTestCmd cmd, Temperature temp) { Client.SubmitCallRequestTelegram(new Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.CalibrationTestCommand { Value = cmd }); }

        public Guid CurrentWorkOrder
        {
            // Each read and each write is its own round trip; the setter sends the Guid and reads
            // nothing back.
            get { return Client.SubmitGetRequestTelegram<Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.CurrentWorkOrder>().Value; }
            set { Client.SubmitSetRequestTelegram(new Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.CurrentWorkOrder { Value = value }); }
        }

        public Cyrivik.Syrevo.Communication.JCDAO.CalibrationTestResultInfo CurrentResult
        {
            get { return Client.SubmitGetRequestTelegram<Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.CurrentResult>().Value; }
            set { Client.SubmitSetRequestTelegram(new Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.CurrentResult { Value = value }); }
        }

        public Cyrivik.Syrevo.Communication.JCDAO.CalibrationTestStatus Status { get { return Client.SubmitGetRequestTelegram<Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.Status>().Value; } }

        /// <summary>
        /// The reply is discarded, so the caller gets no result from the add or delete calls.
        /// </summary>
        public void WorkorderAdd(WorkOrderInfo workorder) { Client.SubmitCallRequestTelegram(new Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.WorkorderAdd { Value = workorder }); }

        public void WorkorderDelete(Guid workorderId) { Client.SubmitCallRequestTelegram(new Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.WorkorderDelete { Value = workorderId }); }

        public void DeleteAllWorkorderResults(Guid workorderId) { Client.SubmitCallRequestTelegram(new Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.DeleteAllWorkorderResults { Value = workorderId }); }

        /// <summary>
        /// ID and Index travel together in one WorkorderResultDeleteInfo because the telegram's
        /// Value holds a single object.
        /// </summary>
        public void WorkorderDeleteResult(Guid ID, Int32 Index) { Client.SubmitCallRequestTelegram(new Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.WorkorderDeleteResult { Value = new WorkorderResultDeleteInfo{ID = ID, Index=Index} }); }

        public Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo[] Workorders { get { return Client.SubmitGetRequestTelegram<Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest.Workorders>().Value; } }
    }
}
