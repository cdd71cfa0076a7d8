using System.Xml.Serialization;

using Cyrivik.Syrevo.Communication.Telegrams;
using Cyrivik.Syrevo.Communication.Transport;
using Cyrivik.Syrevo.Communication.Utilities;

namespace Cyrivik.Syrevo.Communication.JCEngine
{
	/// should not be used outside of the JCEngine class
	internal delegate void TelegramHandler(TelegramEventArg telegram);
}
