/*
 * Represents a telegram's header block as a name-to-value dictionary, with Version, Seq, Type and
 * Length as named accessors that read empty strings when absent. AddHeader fills it one "Name:
 * Value" line at a time. GetBytes writes it back as UTF-8 lines ending in CR LF, followed by one
 * empty line.
 */
using System.Text;
using Cyrivik.Syrevo.Communication.Utilities;

namespace Cyrivik.Syrevo.Communication.Telegrams
{
    internal class TelegramHeader : TelegramHeaders, ITelegramHeaders
    {
        public string Version
        {
            get { return GetHeaderValue("Version"); }
            set { SetHeaderValue("Version", value); }
        }
        public string Seq
        {
            get { return GetHeaderValue("Seq"); }
            set { SetHeaderValue("Seq", value); }
        }
        public string Type
        {
            get { return GetHeaderValue("Type"); }
            set { SetHeaderValue("Type", value); }
        }
        public string Length
        {
            get { return GetHeaderValue("Length"); }
            set { SetHeaderValue("Length", value); }
        }

        /// <summary>
        /// True when at least one header entry is stored, whatever Length says.
        /// </summary>
        public bool HasData
        {
            get { return Count > 0; }
        }

        public byte[] GetBytes()
        {
            // With no entries, only the two bytes LF and CR (10, 13) are returned.
            if (Count == 0)
                return new byte[] { 10, 13 };

            var builder = new StringBuilder();
            foreach (var kv in this)
            {
                builder.Append(kv.Key);
                builder.Append(":");
                builder.Append(kv.Value);
                builder.Append("\r\n");
            }
            // The extra empty line ends the block; ParseHeader returns false when it reads an
            // empty line.
            builder.Append("\r\n");
            return Encoding.UTF8.GetBytes(builder.ToString());
        }

        public bool AddHeader(string line)
        {
            // Splits at the first colon only, so "Type: a:b" gives name "Type" and value "a:b". A
            // line without a colon is rejected, and a repeated name overwrites the earlier value.
            var pos = line.IndexOf(':');
            if (pos < 0) return false;
            var name = line.Substring(0, pos).Trim();
            var value = line.Substring(pos + 1).Trim();
            SetHeaderValue(name, value);
            return true;
        }
    }
}
