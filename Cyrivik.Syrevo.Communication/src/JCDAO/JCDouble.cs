/*
 * Wraps a double so that it can be written to XML and read back as a single "val" attribute, with
 * the two double extremes spelled as names. Implicit conversions in both directions let it stand
 * in for a double in arithmetic and comparisons. Those then follow double rules, so a NaN value
 * never compares equal to itself.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;
using System.Globalization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public struct JCDouble : IXmlSerializable
    {
        private double m_value;

        public double Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public JCDouble(double val) { m_value = val; }
        public static implicit operator JCDouble(double dbl) { return new JCDouble(dbl); }
        public static implicit operator double(JCDouble dbl) { return dbl.Value; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            // Returns null, as IXmlSerializable implementations are expected to; the static
            // overload below returns the complex type from the embedded schema.
            return null;
        }
        public static XmlSchemaComplexType GetSchema(XmlSchemaSet schemaSet)
        {
            if (schemaSet == null)
                throw new System.ArgumentNullException("schemaSet");

            // The name must match the schema's full manifest resource name in this assembly, or
            // loading fails.
            XmlSchema schema = SchemaUtility.GetSchema("Cyrivik.Syrevo.Communication.JCDAO.JCDouble.xsd");
            XmlSchemaComplexType schemaType = SchemaUtility.GetComplexType(schema, "JCDouble");
            schemaSet.Add(schema);

            return schemaType;
        }
        /// <summary>
        /// Reads the "val" attribute; the names NaN, MinValue and MaxValue map to the matching
        /// double constants, and any other text goes through an invariant-culture parse. The
        /// reader is left after the element, as the serializer expects.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToAttribute("val");
            string val = reader.ReadContentAsString();
            reader.MoveToElement();
            reader.Skip();
            if (val == "NaN")
                Value = double.NaN;
            else if (val == "MinValue")
                Value = double.MinValue;
            else if (val == "MaxValue")
                Value = double.MaxValue;
            else
                Value = double.Parse(val, CultureInfo.InvariantCulture.NumberFormat);
        }
        public void WriteXml(XmlWriter writer)
        {
            // MinValue and MaxValue are written as names so that ReadXml can map them back
            // exactly; other values, NaN included, use invariant-culture text, so 1.5 is written
            // as "1.5" whatever the thread culture.
            writer.WriteAttributeString("val",
                Value == double.MinValue ? "MinValue" :
                (Value == double.MaxValue ? "MaxValue" :
                Value.ToString(CultureInfo.InvariantCulture.NumberFormat)));
        }
        #endregion
        public override string ToString()
        {
            // Uses the current culture, unlike WriteXml, so 1.5 may show as "1,5" on some systems.
            return m_value.ToString();
        }
    }
}
