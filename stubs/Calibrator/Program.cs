// Stand-in for the calibrator device, which is not available here. It serves one calibrator's
// state, kept in memory, through the project's own DorleTiaServer: on TCP port 17001 and on the
// COM port named on the command line. It runs until stopped.
using System;
using System.Threading;
using Cyrivik.Syrevo.Communication.Utilities;

namespace CalibratorStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var engine = new CalibratorEngine();
            using (engine.Serve(DorleTiamunicationSettings.DefaultPort, args.Length > 0 ? args[0] : null))
            {
                Console.WriteLine("Calibrator stand-in: model {0}, serial {1}, TCP port {2}, COM port {3}",
                    engine.Calibrator.ModelId, engine.Calibrator.SerialNumber, DorleTiamunicationSettings.DefaultPort,
                    args.Length > 0 ? args[0] : "(default)");
                new ManualResetEvent(false).WaitOne();
            }
        }
    }
}
