/*
 * TEDS sensor record read by ReadXRefCoef_62 and ReadXDiffCoef_64 and sent by WriteXRefCoef_63,
 * WriteXDiffCoef_65 and UpdateSysCalibData_301. Unlike the other structs here, its strings are
 * marshaled as ANSI (LPStr) rather than wide pointers, so text is converted through the system
 * code page.
 */
using System.Runtime.InteropServices;

namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// TEDS sensor data.
  /// </summary>
  public struct TTedsData
  {
    public int ManufacturerId;
    public int ModelNumber;
    public char VersionLetter;
    public int VersionNumber;
    [MarshalAs(UnmanagedType.LPStr)]
    public string SerialNumberExtended;
    public byte Template;
    public byte CoefType;
    public byte TempUnit;
    public double Sens_MinTemp;
    public double Sens_MaxTemp;
    public double Sens_MinElecVal;
    public double Sens_MaxElecVal;
    /// <summary>
    /// The calibration date is held as three separate ints, not as a TCalDate.
    /// </summary>
    public int CalDate_day;
    public int CalDate_month;
    public int CalDate_year;
    public int Sens_CalPeriod;
    [MarshalAs(UnmanagedType.LPStr)]
    public string Sens_CalInitials;
    public double Sens_RespTime;
    public int Sens_Location;
    public int Sens_MeasID;
    public double MaxExcitation;
    public double Selfheating;
    public double Excitation;
    public byte Sens_ElecSigType;
    public byte Sens_MapMeth;

    /// <summary>
    /// ITS-90 coefficients are single-precision floats, unlike the double range fields above.
    /// </summary>
    public float ITS90_RTPW;
    public float ITS90_AHR;
    public float ITS90_BHR;
    public float ITS90_CHR;
    public float ITS90_DHR;
    public float ITS90_ALR;
    public float ITS90_BLR;
    public float ITS90_CLR;
    public float ITS90_C2LR;
    public float ITS90_C3LR;
    public float ITS90_C4LR;
    public float ITS90_C5LR;
    public float ITS90_WHR;
    /// <summary>
    /// CVD_R0 through CVD_C follow the R0, A, B, C layout of TCalCoef but as floats.
    /// </summary>
    public float CVD_R0;
    public float CVD_A;
    public float CVD_B;
    public float CVD_C;
    public byte Sens_CJ_ONOFF;
    public float CJC_Cvd_R0;
    public float CJC_Cvd_A;
    public float CJC_Cvd_B;
    public float CJC_Cvd_C;
    public double TC_Res;
    public float Correction_A;
    public float Correction_B;
    public float Correction_C;
  }
}
