/*
 * One PID parameter set returned by ReadPidParms and sent by WritePidPars, with eight double terms
 * after the PIDSelect byte.
 */
namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Regulator PID parameters.
  /// </summary>
  public struct TPidParms
  {
    public byte PIDSelect;
    public double AL;
    public double TI;
    public double TD;
    public double K;
    public double RS;
    public double PA;
    public double PB;
    public double PC;
  }
}
