using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.Telegrams
{
	/// <summary>
	/// Telegram Headers
	/// </summary>
	public interface ITelegramHeaders : IDictionary<String, String>	
	{
		/// <summary>
		/// Protocol version
		/// </summary>
		String Version { get; }

		/// <summary>
		/// Sequence number
		/// </summary>
		String Seq { get; }

		/// <summary>
		/// Length
		/// </summary>
		String Length { get; }

		/// <summary>
		/// Type
		/// </summary>
		String Type { get; }
	}


	/// <summary>
	/// Command type
	/// </summary>
	public enum TelegramCommandType
	{
		/// <summary>
		/// Get request
		/// </summary>
		[XmlEnum(Name = "get-request")]
		GetRequest,

		/// <summary>
		/// Get response
		/// </summary>
		[XmlEnum(Name = "get-response")]
		GetResponse,

		/// <summary>
		/// Set request
		/// </summary>
		[XmlEnum(Name = "set-request")]
		SetRequest,

		/// <summary>
		/// Set response
		/// </summary>
		[XmlEnum(Name = "set-response")]
		SetResponse,

		/// <summary>
		/// Call request
		/// </summary>
		[XmlEnum(Name = "call-request")]
		CallRequest,

		/// <summary>
		/// Call response
		/// </summary>
		[XmlEnum(Name = "call-response")]
		CallResponse,

		/// <summary>
		/// Event telegram
		/// </summary>
		[XmlEnum(Name = "event")]
		Event,

		/// <summary>
		/// Event response
		/// </summary>
		[XmlEnum(Name = "event-response")]
		EventResponse
	}
}
