/*
 * Declares a disposable telegram link whose transport is set up from settings or defaults and then
 * opened. Telegrams go out as objects or as XML with a type name, and come in through the event.
 * XML can also be mapped to a telegram type.
 */
using System;
using Cyrivik.Syrevo.Communication.Transport;
using Cyrivik.Syrevo.Communication.Telegrams;
using System.IO.Ports;
using System.Xml.Serialization;
using Cyrivik.Syrevo.Communication.Utilities;

namespace Cyrivik.Syrevo.Communication
{
    public interface ICommunication : IDisposable
    {
        event DorleTia.TelegramReceivedHandler OnTelegramReceived;
        bool Open();
        int SendTelegram(Telegram telegram);
        int SendTelegram(string xml, string typeName);
        string GetConnectionString();
        int GetQueueSize();
        void SetupTransportLayer(DorleTiamunicationSettings dorleTiamunicationSettings);
        bool TransportLayerValid { get; }
        void CreateDefaultConnectionSettings();
        Type DetermineTelegramType(string xml);
    }
}
