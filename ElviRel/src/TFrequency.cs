namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  ///	Power grid frequency.
  /// </summary>
  public struct TFrequency
  {
    /// <summary>
    /// FreqCode is sent to the device as the frequency code.
    /// </summary>
    public byte Frequency;
    public ushort FreqCode;
  }
}
