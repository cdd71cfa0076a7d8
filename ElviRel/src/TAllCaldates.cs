namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Calibration dates.
  /// </summary>
  public struct TAllCaldates
  {
    /// <summary>
    /// Groups the three dates returned together by GetCalibrationDates_10.
    /// </summary>
    public TCalDate Caldate;      // Calibration date
    public TCalDate Ribdate;      // Rib date
    public TCalDate Sibdate;      // Sib date
  }
}
