// Does the host program's part: loads the plug-in, connects to the calibrator, reads it, writes
// the set-point given on the command line and reads it back.
using System;
using System.Globalization;
using Cyrivik.Syrevo.Communication;
using ElviRel;

public static class Program
{
    public static int Main(string[] args)
    {
        // Without an argument the set-point is 25.0. The text is parsed with the invariant
        // culture, so "37.5" means 37.5 on any machine, and text that is not a number throws
        // before anything is opened.
        double setPoint = args.Length > 0 ? double.Parse(args[0], CultureInfo.InvariantCulture) : 25.0;
        // The controller lives for the whole block. As the outer using, it is disposed after the
        // plug-in client.
        using (new TheModuleController())
        using (IZalmerioInterface plugin = new ZalmerioInterfaceClient())
        {
            // If Open reports false, nothing else runs, and exit code 1 tells this case apart from
            // the 0 of a full run.
            if (!plugin.Open())
            {
                Console.WriteLine("Open failed: no calibrator answers");
                return 1;
            }
            Console.WriteLine("Remote mode: {0}", plugin.Remote_2(true, 1));
            var info = new TCalibInfo();
            // info is filled in through the ref argument, so its fields can be printed only after
            // this call.
            plugin.Logon_1(true, ref info);
            Console.WriteLine("Device: valid {0}, serial {1}, model {2}, CB version {3}, protocol {4}, calibrated {5}",
                info.InfoValid, info.DeviceSerial, info.DeviceType, info.CBVersion, info.ProtocolVersion, info.Calibrated);
            Console.WriteLine("Limits: factory {0} .. {1} C, user {2} .. {3} C, FPSC {4}, silent mode {5}",
                info.FactoryMinTemp, info.FactoryMaxTemp, info.UserSetMinTemp, info.UserSetMaxTemp, info.HasFPSC, info.HasSilentMode);
            var r = plugin.ReadInput_3();
            Console.WriteLine("Readings: set {0} C, IREF {1} C, XREF {2} C, SUT {3} C ({4}), XDIFF {5} C, switch closed {6}",
                r.SetValue, r.IRefValue, r.XRefValue, r.SutValue, r.SutInpuValue, r.XDiffValue, r.SwState);
            // Prints the value SetSetTemperature_4 returns, so it can be set beside the fresh read
            // on the next line.
            Console.WriteLine("Set-point written: {0} C", plugin.SetSetTemperature_4(setPoint));
            Console.WriteLine("Set-point read: {0} C", plugin.GetSetTemperature());
            plugin.Close();
        }
        return 0;
    }
}
