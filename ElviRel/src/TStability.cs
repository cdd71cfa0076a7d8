/*
 * Stability timing and tolerance settings read by ReadStabiliy_21 and written by
 * WriteStability_22, grouped for IRef, XRef and DUT.
 */
namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  ///	Temperature stability information.
  /// </summary>
  public struct TStability
  {
    public int IRef_Time;
    public double IRef_Tol;
    public int IRef_ExtTime;
    public int XRef_Time;
    public double XRef_Tol;
    public int DUT_Time;
    public double DUT_Tol;
    public bool Dut_Active;
  }
}
