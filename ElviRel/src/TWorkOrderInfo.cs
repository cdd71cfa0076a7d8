using System;
using System.Runtime.InteropServices;

namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Work order information.
  /// </summary>
  public struct TWorkOrderInfo
  {
    /// <summary>
    /// ID and SerialNo are marshalled as wide strings; all other fields are passed by value.
    /// </summary>
    public int DutType;			// Dut Type
    public int OutputUnit;		// Output Unit
    public int DevCount;		// Device Count
    /// <summary>
    /// LPWStr marshals this string as a pointer to UTF-16 text across the interop boundary.
    /// </summary>
    [MarshalAs(UnmanagedType.LPWStr)]
    public string ID;			// ID
    public int DevType;			// Device Type
    [MarshalAs(UnmanagedType.LPWStr)]
    public string SerialNo;		// SerialNo
    public int Channel;			// Channel
    public int Wires;			// Wires
    public double Tolerance1;	// Tolerance1
  }
}
