/*
 * Probe status passed by reference to GetXRefXDiffStatus_60: status bytes, maker IDs and two
 * serial numbers marshaled as wide-character string pointers.
 */
using System.Runtime.InteropServices;

namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Status of Reference and Difference probes.
  /// </summary>
  public struct TStatusXRefXDiff
  {
    public byte XRefStatus;
    public byte XRefCoefType;
    public byte XDiffStatus;
    public int RefMaker;
    public int XDifMakerId;
    [MarshalAs(UnmanagedType.LPWStr)]
    public string RefSerialNo;
    [MarshalAs(UnmanagedType.LPWStr)]
    public string XDifSerialNo;
  }
}
