/*
 * Unit conversion settings read by ReadTempConversion_50 and written by WriteTempConversion_51;
 * InputType is marshaled as a wide-character string pointer.
 */
using System.Runtime.InteropServices;

namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  ///	Temperature unit conversion information.
  /// </summary>
  public struct TInputConversion
  {
    public int IUnit;
    public double InputMinTemp;
    public double InputMaxTemp;
    public double InputMinInput;
    public double InputMaxInput;
    [MarshalAs(UnmanagedType.LPWStr)]
    public string InputType;
  }
}
