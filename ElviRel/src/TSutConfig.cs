/*
 * Secondary input configuration exchanged by ReadSutConfiguration_54 and WriteSutConfiguration_55;
 * InputName crosses interop as a wide-character string pointer.
 */
using System.Runtime.InteropServices;

namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Secondary input SUT configuration.
  /// </summary>
  public struct TSutConfig
  {
    public int InputTyp;
    public bool ConvrtToTemp;
    public int Wires;
    public int CJMode;
    public double CJComp;
    [MarshalAs(UnmanagedType.LPWStr)]
    public string InputName;
  }
}
