/*
 * Device and laboratory information passed by reference to Logon_1. Both strings are marshaled as
 * null-terminated UTF-16 pointers (LPWStr) when the struct crosses into native code.
 */
using System.Runtime.InteropServices;

namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Calibration Information.
  /// </summary>
  public struct TCalibInfo
  {
    public bool InfoValid;
    public int CBVersion;
    public int ProtocolVersion;
    public int DeviceType;
    public double FactoryMinTemp;
    public double FactoryMaxTemp;
    public double UserSetMinTemp;
    public double UserSetMaxTemp;
    public bool HasFPSC;
    public bool HasSilentMode;
    [MarshalAs(UnmanagedType.LPWStr)]
    public string DeviceSerial;
    [MarshalAs(UnmanagedType.LPWStr)]
    public string Calibrated;
  }
}
