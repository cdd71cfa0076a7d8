using System;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using Cyrivik.Syrevo.Communication.Telegrams;
using System.Collections.Generic;

namespace Cyrivik.Syrevo.Communication.Utilities
{
    /// <summary>
    /// XML manager that handles all XML operations used to serialize the payload data.
    /// Serialize, deserialize and type identification. 
    /// </summary>
    internal class XMLManager : ISerializer
    {
        #region Private members
        /// <summary>
        /// Serializers by full type name. The sender and receiver threads share it, so it is
        /// locked.
        /// </summary>
        readonly Dictionary<string, XmlSerializer> m_Serializers = new Dictionary<string, XmlSerializer>(); 
        #endregion

        #region Public methods


        public XmlSerializer GetSerializer(Type type)
        {
            // Type.ToString gives the full name, which is also the cache key. The serializer is
            // made from the type itself, so telegram types from other assemblies work too.
            return GetSerializer(type.ToString(), type);
        }
        /// <summary>
        /// Returns a cached serializer
        /// </summary>
        /// <param name="typeName">the name of the Type to serialize</param>
        /// <param name="type">the Type itself, when the caller has it</param>
        private XmlSerializer GetSerializer(string typeName, Type type = null)
        {
            lock (m_Serializers)
            {
                if (!m_Serializers.ContainsKey(typeName))
                {
                    // Without the type, Type.GetType with a bare full name finds only types in the
                    // calling assembly or mscorlib; otherwise it returns null and the XmlSerializer
                    // constructor throws.
                    m_Serializers[typeName] = new XmlSerializer(type ?? System.Type.GetType(typeName));
                }
                return m_Serializers[typeName];
            }
        }
        /// <summary>
        /// Returns a byte array based on the telegram object provided.
        /// </summary>
        /// <param name="telegram">Object to be serialized.</param>
        /// <param name="type">The type of the object to be serialized</param>
        /// <returns>A byte array containing the XML representation of the telegram.</returns>
        public byte[] GetBytes(Telegram telegram, Type type)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // The serializer is chosen from type, not from the telegram's runtime type, so
                    // the two must match or Serialize throws InvalidOperationException.
                    GetSerializer(type).Serialize(memoryStream, telegram);
                    memoryStream.Position = 0;
                    byte[] data = new byte[memoryStream.Length];
                    // The length is cast to int, so payloads are limited to 2 GB; Read on a
                    // MemoryStream fills the whole buffer in one call.
                    memoryStream.Read(data, 0, (int)memoryStream.Length);
                    return data;
                }
            }
            catch (InvalidOperationException e)
            {
                ExceptionHelpers.DumpException(e);
            }
            catch (Exception e)
            {
                ExceptionHelpers.DumpException(e);
            }
            // Any failure gives an empty array, not null; callers must check Length.
            return new byte[0];
        }

        /// <summary>
        /// Returns a telegram based on the array provided.
        /// </summary>
        /// <param name="data">A byte array containing an XML representation of the telegram.</param>
        /// <param name="typeName">The name of the target telegram type.</param>
        /// <returns>A valid telegram object or null in case of errors.</returns>
        public Telegram GetTelegram(byte[] data, string typeName)
        {
            Telegram tg = null;
            try
            {
                using (MemoryStream memoryStream = new MemoryStream(data))
                {
                    // typeName must be a full type name, as the cache expects; as returns null
                    // when the XML does not give a Telegram.
                    tg = GetSerializer(typeName).Deserialize(memoryStream) as Telegram;
                }
            }
            catch (InvalidOperationException e)
            {
                ExceptionHelpers.DumpException(e);
            }
            catch (Exception e)
            {
                ExceptionHelpers.DumpException(e);
            }
            return tg;
        }

        /// <summary>
        /// Examines the data and determines the custom telegram type.
        /// </summary>
        /// <param name="data">The full telegram including the class name as type.</param>
        /// <returns>An object with the type of the custom telegram.</returns>
        public Type DetermineType(string data)
        {
            // The string is read back as UTF-8 bytes; an XML declaration naming another encoding
            // is parsed with that one instead.
            UTF8Encoding utf8 = new UTF8Encoding();
            byte[] da = utf8.GetBytes(data);
            // The root name has no namespace, so it is compared with Type.Name; two telegram types
            // with the same short name are tried in turn.
            string s = GetTypeName(data);
            using (MemoryStream memoryStream = new MemoryStream(da))
            {
                foreach (Type t in Telegram.GetInheritedTypes())
                {
                    if (s != "" && t.Name == s)
                    {
                        try
                        {
                            // Deserialize works only as a trial parse; a failed try rewinds the
                            // stream so the next type with that name reads from the start.
                            GetSerializer(t).Deserialize(memoryStream);
                        }
                        catch
                        {
                            memoryStream.Position = 0;
                            continue;
                        }
                        return t;
                    }
                }
            }
            // Null when no type matches the name or every match fails to parse.
            return null;
        }

        /// <summary>
        /// Parses the provided data and determines the telegram name
        /// </summary>
        /// <param name="data">The string describing the telegram</param>
        /// <returns>The name of the telegram object: "" if not found</returns>
        private static string GetTypeName(string data)
        {
            // Splitting on '<' gives a[0] as text before the first tag and a[1] as the
            // declaration, so a[2] starts with the root name; e.g. "<?xml ...?><Foo a=\"1\">"
            // gives a[2] = "Foo a=\"1\">" and "Foo".
            string[] a = data.Split('<');
            if (a.Length > 2)
            {
                // Skip the XML declaration, the root element follows
                // Now find next space -> End of name
                int x = a[2].IndexOf(" ");
                // A root with no attributes, such as "<Foo>", has no space and gives "", as does a
                // document with no declaration.
                if (x != -1)
                {
                    return a[2].Substring(0, x);
                }
            }
            return "";
        }
        #endregion
    }
}
