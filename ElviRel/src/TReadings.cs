namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Temperature and various other readings of device
  /// </summary>
  public struct TReadings
  {
    /// <summary>
    /// One snapshot of all process values, returned by ReadInput_3.
    /// </summary>
    public double SetValue;
    public double SutValue;
    public double SutInpuValue;
    public double IRefValue;
    public double XRefValue;
    public double XDiffValue;
    public bool SwState;		// in/out
  }
}
