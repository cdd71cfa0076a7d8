/*
 * Coefficient set used by ReadCalibCoef and WriteCalibCoef: R0, A, B, C for the RTD plus A, B, C
 * per thermocouple channel.
 */
namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Calibration coefficients.
  /// </summary>
  public struct TCalCoef
  {
    public byte CoefSelect;
    public double CoefR0;
    public double CoefA;
    public double CoefB;
    public double CoefC;
    public double TC1A;
    public double TC1B;
    public double TC1C;
    public double TC2A;
    public double TC2B;
    public double TC2C;
  }
}
