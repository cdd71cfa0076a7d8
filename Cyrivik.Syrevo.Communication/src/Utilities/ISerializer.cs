using System;
using System.Linq;
using Cyrivik.Syrevo.Communication.Telegrams;

namespace Cyrivik.Syrevo.Communication.Utilities
{
	/// <summary>
	/// Interface for serializing and deserializing telegrams from data
	/// </summary>
	internal interface ISerializer
	{
		/// <summary>
		/// Retrieve the bytes from the telegram using type as a hint for the serialization algorithm.
		/// </summary>
		/// <param name="telegram">The telegram object to gain the bytes from</param>
		/// <param name="type">Type of serialization to prepare the bytes</param>
		byte[] GetBytes(Telegram telegram, Type type);

		/// <summary>
		/// Deserialize the byte[] based on the typeName
		/// </summary>
		/// <param name="data">The byte[] containing the serialized telgram</param>
		/// <param name="typeName">Type of serialization to remember the bytes into the telegram</param>
		Telegram GetTelegram(byte[] data, String typeName);

		/// <summary>
		/// Determines the serialized type from the contents of the string
		/// </summary>
		/// <param name="data">The string contents to parse to determine the type to serialize</param>
		Type DetermineType(String data);
	}
}
