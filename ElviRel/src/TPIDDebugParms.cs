/*
 * Groups four TRegulatorStatus snapshots, for primary, TC1, TC2 and FPSC, passed by reference to
 * ReadPIDDebugParms_31.
 */
namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  ///	Regulator contents.
  /// </summary>
  public struct TPIDDebugParms
  {
    public TRegulatorStatus Prim;
    public TRegulatorStatus TC1;
    public TRegulatorStatus TC2;
    public TRegulatorStatus FPSC;
  }
}
