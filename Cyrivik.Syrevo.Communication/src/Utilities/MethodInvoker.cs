namespace Cyrivik.Syrevo.Communication.Utilities
{
	/// <summary>
	/// Method Invoker delegate
	/// </summary>
	public delegate void MethodInvoker();
}
