using System;

namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Reference types.
  /// </summary>
  public struct TRefSensType
  {
    /// <summary>
    /// Each flag is sent to the device as an integer, per the read and write comments in the
    /// interface.
    /// </summary>
    public bool UseExtReference;  // Use External or Internal Reference
    public bool SetFollowsTrue;   // Setpoint Follows XRef
    public bool SetFollowsDiff;   // Setpoint Follows XDiff
    public bool CnvrtReftoTemp;   // Convert Ref input to Temp Controller
  }
}
