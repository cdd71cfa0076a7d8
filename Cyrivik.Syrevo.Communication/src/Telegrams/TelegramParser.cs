/*
 * Reads header lines from a stream one byte at a time. ParseHeader adds each "Name: Value" line to
 * a TelegramHeader and returns false on an empty line or a line without a colon.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Cyrivik.Syrevo.Communication.Telegrams
{
    internal class TelegramParser
    {
        /// <summary>
        /// Each call has its own buffer, so the streams of several transports can be parsed at
        /// once.
        /// </summary>
        static string ReadLine(Stream stream)
        {
            IList<byte> buffer = new List<byte>(256);
            while (true)
            {
                // End of stream throws IOException even partway through a line, so a truncated
                // line is never returned.
                var b = stream.ReadByte();
                if (b == -1)
                    throw new IOException();

                if (b == '\n' )
                    break;

                // CR bytes are dropped wherever they appear, so lines ending in CR LF and in bare
                // LF read the same.
                if( b!= '\r')
                    buffer.Add((byte)b);
            }
            // ASCII decoding turns any byte above 127 into '?'.
            return Encoding.ASCII.GetString(buffer.ToArray(), 0, buffer.Count);
        }

        public static bool ParseHeader(Stream stream, TelegramHeader header, ref string line)
        {
            // The raw line is passed back through the ref parameter, so the caller can tell an
            // empty terminator from a line without a colon, since both return false.
            line = ReadLine(stream);
            if (line.Length == 0)
                return false;

            return header.AddHeader(line);
        }
    }
}
