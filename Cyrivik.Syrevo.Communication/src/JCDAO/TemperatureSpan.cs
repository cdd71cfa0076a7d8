/*
 * Represents a temperature difference, stored once in kelvin and read in kelvin, Celsius or
 * Fahrenheit. Because it is a span and not an absolute reading, Celsius equals kelvin and
 * Fahrenheit is kelvin times 9/5, with no offset. The factories reject the double extremes and
 * both infinities but accept NaN, and two NaN spans count as equal. XML passes through the inner
 * JCDouble, so the val attribute carries kelvin.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public struct TemperatureSpan : IXmlSerializable, IEquatable<TemperatureSpan>
    {
        [XmlIgnore]
        public double Kelvin
        { get { return (double)m_Kelvin; } private set { m_Kelvin = value; } }

        [XmlIgnore]
        public double Celsius
        { get { return (double)m_Kelvin; } private set { m_Kelvin = value; } }

        [XmlIgnore]
        public double Fahrenheit
        { get { return (double)m_Kelvin * 9 / 5; } private set { m_Kelvin = value * 5 / 9; } }

        /// <summary>
        /// This is a mutable field rather than a property because ReadXml must change it in place,
        /// and a property getter would hand back a copy.
        /// </summary>
        private JCDouble m_Kelvin;

        private static bool IsValid(double value)
        {
            // NaN passes this test; both double extremes and both infinities fail it.
            return value != double.MaxValue && value != double.MinValue && !double.IsInfinity(value);
        }

        [XmlIgnore]
        public static TemperatureSpan NaN
        {
            get
            {
                // A new NaN span is built on each read of this property.
                TemperatureSpan result = new TemperatureSpan();
                result.m_Kelvin = double.NaN;
                return result;
            }
        }

        [XmlIgnore]
        public bool IsNaN { get { return double.IsNaN(m_Kelvin); } }

        public static TemperatureSpan FromKelvin(double value)
        {
            // Throws an ArgumentException with no message for ±∞, MaxValue or MinValue.
            if (!IsValid(value))
                throw new ArgumentException();

            TemperatureSpan result = new TemperatureSpan();
            result.Kelvin = value;
            return result;
        }
        public static TemperatureSpan FromCelsius(double value)
        {
            if (!IsValid(value))
                throw new ArgumentException();

            TemperatureSpan result = new TemperatureSpan();
            result.Celsius = value;
            return result;
        }
        public static TemperatureSpan FromFahrenheit(double value)
        {
            if (!IsValid(value))
                throw new ArgumentException();

            TemperatureSpan result = new TemperatureSpan();
            result.Fahrenheit = value;
            return result;
        }

        public static TemperatureSpan FromValue(double value, TemperatureUnitType unit)
        {
            if (!IsValid(value))
                throw new ArgumentException();

            TemperatureSpan result = new TemperatureSpan();
            // Stores through the same setters as the single-unit factories, so FromValue(18,
            // Fahrenheit) also gives 10 K; an unknown unit throws only after the value check
            // passes.
            switch (unit)
            {
                case TemperatureUnitType.Kelvin:
                    result.Kelvin = value;
                    break;
                case TemperatureUnitType.Celsius:
                    result.Celsius = value;
                    break;
                case TemperatureUnitType.Fahrenheit:
                    result.Fahrenheit = value;
                    break;
                default:
                    throw new ArgumentException();
            }
            return result;
        }
    
        public double ToValue(TemperatureUnitType unit)
        {
            // Reads back through the same properties FromValue writes, so a NaN span returns NaN
            // in every unit.
            switch (unit)
            {
                case TemperatureUnitType.Kelvin:
                    return this.Kelvin;
                case TemperatureUnitType.Celsius:
                    return this.Celsius;
                case TemperatureUnitType.Fahrenheit:
                    return Fahrenheit;
                default:
                    throw new ArgumentException();
            }
        }

        public double Round(TemperatureUnitType unit, int dec)
        {
            double val = this.ToValue(unit);

            if (Double.IsNaN(val))
                return Double.NaN;

            // Rounds half up in the chosen unit: 21.4567 with dec 2 gives floor(2146.17)/100 =
            // 21.46, and -2.5 with dec 0 gives -2, since Floor moves toward negative infinity.
            int rangeModifier = (int)Math.Pow(10, dec);
            return Math.Floor(val * rangeModifier + 0.5) / rangeModifier;
        }

        public static string UnitName(TemperatureUnitType unit)
        {
            // Returns the same suffixes that ToString(unit, Precision) appends; any other unit
            // throws an ArgumentException.
            switch (unit)
            {
                case TemperatureUnitType.Kelvin:
                    return "K";
                case TemperatureUnitType.Celsius:
                    return "°C";
                case TemperatureUnitType.Fahrenheit:
                    return "°F";
                default:
                    throw new ArgumentException();
            }
        }

        #region XML Serialization / deserialization
        public XmlSchema GetSchema()
        {
            return null;
        }

        public static XmlSchemaComplexType GetSchema(XmlSchemaSet schemaSet)
        {
            if (schemaSet == null)
                throw new System.ArgumentNullException("schemaSet");

            // Loads the embedded TemperatureSpan schema, adds it to the caller's set and returns
            // its complex type.
            XmlSchema schema = SchemaUtility.GetSchema("Cyrivik.Syrevo.Communication.JCDAO.TemperatureSpan.xsd");
            XmlSchemaComplexType schemaType = SchemaUtility.GetComplexType(schema, "TemperatureSpan");
            schemaSet.Add(schema);

            return schemaType;
        }
        public void ReadXml(XmlReader reader)
        {
            m_Kelvin.ReadXml(reader);
        }
        public void WriteXml(XmlWriter writer)
        {
            m_Kelvin.WriteXml(writer);
        }
        #endregion

        #region Formatting
        public static bool operator ==(TemperatureSpan t1, TemperatureSpan t2)
        {
            // As doubles, NaN never equals NaN, so the IsNaN clause makes two NaN spans equal; !=
            // negates this test clause by clause.
            return t1.IsNaN && t2.IsNaN ||
                t1.Kelvin == t2.Kelvin;
        }
        public static bool operator !=(TemperatureSpan t1, TemperatureSpan t2)
        {
            return !(t1.IsNaN && t2.IsNaN) &&
                !(t1.Kelvin == t2.Kelvin);
        }

        public bool Equals(TemperatureSpan obj) { return obj.IsNaN && this.IsNaN || obj.Kelvin == this.Kelvin; }
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (obj.GetType() != typeof(TemperatureSpan))
                return false;

            return this.Equals((TemperatureSpan)obj);
        }
        public override int GetHashCode() { return m_Kelvin.GetHashCode(); }

        /// <summary>
        /// These compare through the double conversion, so any comparison involving NaN is false in
        /// both directions.
        /// </summary>
        public static bool operator <(TemperatureSpan t1, TemperatureSpan t2) { return t1.m_Kelvin < t2.m_Kelvin; }
        public static bool operator >(TemperatureSpan t1, TemperatureSpan t2) { return t1.m_Kelvin > t2.m_Kelvin; }

        /// <summary>
        /// Results go through FromKelvin's check: 10 K / 0 is +∞ and throws an ArgumentException,
        /// while 0 K / 0 is NaN and is accepted.
        /// </summary>
        public static TemperatureSpan operator /(TemperatureSpan t1, double t2) { return TemperatureSpan.FromKelvin(t1.m_Kelvin / t2); }
        public static TemperatureSpan operator *(TemperatureSpan t1, double t2) { return TemperatureSpan.FromKelvin(t1.m_Kelvin * t2); }

        /// <summary>
        /// Built directly, without validation, so NaN stays NaN and a -5 K span becomes 5 K.
        /// </summary>
        public TemperatureSpan Abs() { return new TemperatureSpan() { m_Kelvin = Math.Abs(m_Kelvin) }; }

        public override string ToString()
        {
            // Doubled braces print literal braces: a 10 K span gives "{10∆K ~ 10∆°C}", with the
            // numbers in the current culture.
            return string.Format("{{{0}∆K ~ {1}∆°C}}", Kelvin, Celsius);
        }
        public string ToString(TemperatureUnitType unit)
        {
            return ToString(unit, 3);
        }
        public string ToString(TemperatureUnitType unit, int Precision)
        {
            switch (unit)
            {
                case TemperatureUnitType.Celsius:
                    // "F0" plus Precision forms a string such as "F03", a fixed-point format with
                    // three decimals, so a 1.5 K span shows as "1.500K".
                    return Celsius.ToString("F0" + Precision) + "°C";
                case TemperatureUnitType.Kelvin:
                    return Kelvin.ToString("F0" + Precision) + "K";
                case TemperatureUnitType.Fahrenheit:
                    return Fahrenheit.ToString("F0" + Precision) + "°F";
            }
            // Reached for any unit outside the three handled cases.
            throw new ArgumentException();
        }
        #endregion
    }
}
