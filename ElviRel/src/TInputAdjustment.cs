namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Secondary input adjustment.
  /// </summary>
  public struct TInputAdjustment
  {
    /// <summary>
    /// Gain A and offset B for the selected input, as written by WriteSensorAdj_69.
    /// </summary>
    public byte InputSelect;
    public double A_Coef;
    public double B_Coef;
  }
}
