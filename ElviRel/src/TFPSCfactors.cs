/*
 * Four FPSC factors exchanged by ReadFpscFactors_114 and WriteFpscFactors_115.
 */
namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  ///	FPSC factors.
  /// </summary>
  public struct TFPSCfactors
  {
    public double Factor1;
    public double Factor2;
    public double Factor3;
    public double Factor4;
  }
}
