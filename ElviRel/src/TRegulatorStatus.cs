/*
 * One regulator's setpoint, reading, error, intermediate terms and output percentage, returned by
 * ReadRegulators_30 and nested four times in TPIDDebugParms.
 */
namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  ///	Regulator Status.
  /// </summary>
  public struct TRegulatorStatus
  {
    public byte RegSelect;
    public double RegVar_Set;
    public double RegVar_Read;
    public double RegVar_Error;
    public double RegVar_U1;
    public double RegVar_U2;
    public double RegVar_I1;
    public double RegVar_I2;
    public double RegVar_OutPerc;
  }
}
