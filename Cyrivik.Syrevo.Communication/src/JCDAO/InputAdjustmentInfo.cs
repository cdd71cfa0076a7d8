using System;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
  /// <summary>
  /// Container class for a adjustment info values
  /// </summary>
  [Serializable]
  public class InputAdjustmentInfo
  {
    /// <summary>
    /// Gets or sets the adjust A value
    /// </summary>
    public JCDouble A { get; set; }
    /// <summary>
    /// Gets or sets the adjust B value
    /// </summary>
    public JCDouble B { get; set; }
  }
}
