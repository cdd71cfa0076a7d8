using System.IO;

namespace Cyrivik.Syrevo.Communication.Transport
{
	/// <summary>
	/// Interface for creating a connection to a service
	/// </summary>
	public interface ITransport
	{
		/// <summary>
		/// Set up the connection and return a value if the connection is successfully instituted.
		/// </summary>
		bool Open();

		/// <summary>
		/// Close the open connection
		/// </summary>
		void Close();

		/// <summary>
		/// Pend until a connection is made, return true if successful, false if unsuccessful.
		/// </summary>
		bool WaitForConnection();

		/// <summary>
		/// The Stream by which the received telegrams will flow through
		/// </summary>
		Stream TransportStream { get; }

		/// <summary>
		/// Indicates if the transport connection is open or not.
		/// </summary>
		/// <returns>True if the transport connection is open.</returns>
		bool IsOpen();

		/// <summary>
		/// Indicates the length of the transport connection.
		/// </summary>
		long Length { get; }
	}

}
