/*
 * Loads XML schemas embedded as resources in this assembly and looks up named complex types in
 * them. The static GetSchema methods of JCDouble and TemperatureSpan call GetSchema first and then
 * call GetComplexType on the schema it returns.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    internal static class SchemaUtility
    {
        public static XmlSchemaComplexType GetComplexType(XmlSchema schema, string typeName)
        {
            if (schema == null)
                throw new System.ArgumentNullException("schema");
            if (string.IsNullOrEmpty(typeName))
                throw new System.ArgumentNullException("typeName");

            XmlQualifiedName qname = new XmlQualifiedName(typeName);
            // The name carries no namespace, so it matches only types in a schema without a target
            // namespace; a missing name yields null, while a simple type of that name makes the
            // cast throw.
            return (XmlSchemaComplexType)schema.SchemaTypes[qname];
        }

        public static XmlSchema GetSchema(string schemaName)
        {
            if (string.IsNullOrEmpty(schemaName))
                throw new System.ArgumentNullException("schemaName");

            Assembly assembly = Assembly.GetExecutingAssembly();
            XmlSerializer serializer = new XmlSerializer(typeof(XmlSchema));

            XmlSchema schema;
            using (Stream schemaFile = assembly.GetManifestResourceStream(schemaName))
                schema = (XmlSchema)serializer.Deserialize(schemaFile);
            // A deserialized schema lists its types in SchemaTypes only once it is compiled.
            var compiled = new XmlSchemaSet();
            compiled.Add(schema);
            compiled.Compile();
            return schema;
        }
    }
}
