namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Work order summary.
  /// </summary>
  public struct TWOSummary
  {
	/// <summary>
	/// Holds only a count of work orders.
	/// </summary>
	public int WOCount;
  }
}
