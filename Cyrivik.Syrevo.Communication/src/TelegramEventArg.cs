/*
 * Carries a received telegram to OnTelegramReceived subscribers together with its sequence number
 * and the transport type it came over; TelegramType is read from the telegram's runtime type, so
 * data must not be null.
 */
using System;
using Cyrivik.Syrevo.Communication.Telegrams;
using Cyrivik.Syrevo.Communication.Utilities;

namespace Cyrivik.Syrevo.Communication
{
    public class TelegramEventArg : EventArgs
    {
        public TelegramEventArg(Telegram data, int seq, DorleTiamunicationSettings.TransportLayerType channelType)
        {
            Data = data;
            TelegramType = data.GetType();
            SequenceNumber = seq;
            COMChannel = channelType;
        }

        public DorleTiamunicationSettings.TransportLayerType COMChannel { get; set; } 

        public int SequenceNumber { get; set; }

        public Telegram Data { get; set; }

        public Type TelegramType { get; set; }
    }
}
