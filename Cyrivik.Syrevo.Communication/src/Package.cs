/*
 * Pairs a telegram header with its raw payload bytes; both can be replaced after construction.
 */
using Cyrivik.Syrevo.Communication.Telegrams;

namespace Cyrivik.Syrevo.Communication
{
    internal class Package
    {
        public Package(TelegramHeader header, byte[] data)
        {
            Header = header;
            Data = data;
        }
        public TelegramHeader Header { get; set; }
        public byte[] Data { get; set; }
    }
}
