namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  ///	Minimum and Maximum temperature.
  /// </summary>
  public struct TMinMaxTemperatures
  {
    /// <summary>
    /// Limits are given in the current temperature unit, so they change meaning when SetTempUnit_14
    /// switches units.
    /// </summary>
    public double User_MinTemp;
    public double User_MaxTemp;
  }
}
