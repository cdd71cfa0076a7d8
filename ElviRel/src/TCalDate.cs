using System;

namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Calibration date and time information.
  /// </summary>
  public struct TCalDate
  {
    /// <summary>
    /// Fields hold single date parts; only year is an int, so it can hold a full year.
    /// </summary>
    public byte Hour;     // Hour
    public byte Minute;   // Minute
    public byte day;      // Day
    public byte month;    // Month
    public int year;      // Year
    public byte DateType; // Date Type
  }
}
