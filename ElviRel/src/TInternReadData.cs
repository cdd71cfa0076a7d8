/*
 * Secondary input reading returned by ReadInternData_70, giving the input value beside Celsius and
 * cold-junction figures.
 */
namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Secondary input readings.
  /// </summary>
  public struct TInternReadData
  {
    public byte IntDataSelect;
    public byte MeasureUnitType;
    public double Input;
    public double TempCelcius;
    public double CJTempToInput;
  }
}
