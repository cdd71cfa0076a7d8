namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Unit resolution information.
  /// </summary>
  public struct TUnitResolution
  {
    /// <summary>
    /// TEMPERATURE UNIT
    /// 1: Celsius
    /// 2: Fahrenheit
    /// 3: Kelvin
    /// </summary>
    public int TempUnit;      // Temperature Unit
    /// <summary>
    /// Each count applies to the TempUnit held in the same record.
    /// </summary>
    public int SetDecimals;   // Setpoint decimals
    public int ReadDecimals;  // Temperature read decimals
    public int TrueDecimals;  // Secondary input temperature decimals
    public int DutDecimals;   // Primary input value decimals
  }
}
