namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  ///	Secondary input cold junction configuration.
  /// </summary>
  public struct TColdJunction
  {
    /// <summary>
    /// CJMode decides whether the manual or the automatic value applies.
    /// </summary>
    public int CJMode;
    public double CJValueMan;
    public double CJValueAuto;
  }
}
