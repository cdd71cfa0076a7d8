namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  ///	Secondary input type code.
  /// </summary>
  public struct TSensCode
  {
    /// <summary>
    /// The group and the code are sent together by WriteSensorCode_98.
    /// </summary>
    public uint Sensgroup;
    public ushort Code;
  }
}
