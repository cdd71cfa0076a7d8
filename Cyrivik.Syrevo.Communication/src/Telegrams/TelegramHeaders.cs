/*
 * Base dictionary for headers whose accessors never return or store null: missing or null values
 * read as empty strings, and null writes become empty strings.
 */
using System.Collections.Generic;

namespace Cyrivik.Syrevo.Communication.Telegrams
{
    internal abstract class TelegramHeaders : Dictionary<string, string>
    {
        protected string GetHeaderValue(string name)
        {
            return ContainsKey(name) ? this[name] ?? string.Empty : string.Empty;
        }

        protected void SetHeaderValue(string name, string value)
        {
            this[name] = value ?? string.Empty;
        }
    }
}
