/*
 * Represents a temperature as one kelvin value, with conversions to Celsius and Fahrenheit and NaN
 * as an explicit "no value". It provides NaN-aware equality, Min and Max, and arithmetic with
 * TemperatureSpan. The backing field stores kelvin with zero and NaN swapped, so a
 * default-constructed struct reads as NaN rather than absolute zero. The factories reject
 * infinities and the double extremes but accept NaN. XmlSerializer round-trips the kelvin value
 * through ReadXml and WriteXml via JCDouble.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public struct Temperature : IXmlSerializable, IEquatable<Temperature>
    {
        /// <summary>
        /// Added to a Celsius value to get kelvin.
        /// </summary>
        private const double KelvinOffset = 273.15;
        private double m_Value;

        /// <summary>
        /// NaN passes this check, so the factories accept NaN and return a NaN temperature. Only
        /// the two double extremes and the infinities are rejected.
        /// </summary>
        private static bool IsValid(double value)
        {
            return value != double.MaxValue && value != double.MinValue && !double.IsInfinity(value);
        }

        #region Factory

        /// <summary>
        /// This is the same value a default Temperature holds, since a stored 0 reads as NaN.
        /// </summary>
        [XmlIgnore]
        public static Temperature NaN
        {
            get
            {
                return new Temperature { Kelvin = double.NaN };
            }
        }

        [XmlIgnore]
        public bool IsNaN { get { return double.IsNaN(Kelvin); } }

        /// <summary>
        /// NaN operands are skipped: if a is NaN, b is returned, and if only b is NaN, a is
        /// returned. If both are NaN, b is returned, which is NaN. Otherwise the smaller value
        /// wins, and a tie returns a.
        /// </summary>
        public static Temperature Min(Temperature a, Temperature b)
        {
            if (a.IsNaN || (!b.IsNaN && !(a <= b)))
                return b;
            else
                return a;
        }

        /// <summary>
        /// Mirror of Min using &gt;=: NaN operands are skipped, and a tie returns a.
        /// </summary>
        public static Temperature Max(Temperature a, Temperature b)
        {
            if (a.IsNaN || (!b.IsNaN && !(a >= b)))
                return b;
            else
                return a;
        }

        public static Temperature FromKelvin(double value)
        {
            if (!IsValid(value))
            {
                throw new ArgumentException();
            }
            return new Temperature { Kelvin = value };
        }

        public static Temperature FromCelsius(double value)
        {
            if (!IsValid(value))
            {
                throw new ArgumentException();
            }
            return new Temperature { Celsius = value };
        }

        public static Temperature FromFahrenheit(double value)
        {
            if (!IsValid(value))
            {
                throw new ArgumentException();
            }
            return new Temperature { Fahrenheit = value };
        }

        /// <summary>
        /// After the value check, a unit outside the three handled ones throws ArgumentException.
        /// </summary>
        public static Temperature FromValue(double value, TemperatureUnitType unit)
        {
            if (!IsValid(value))
            {
                throw new ArgumentException();
            }
            var t = new Temperature();
            switch (unit)
            {
                case TemperatureUnitType.Kelvin:
                    t.Kelvin = value;
                    break;
                case TemperatureUnitType.Celsius:
                    t.Celsius = value;
                    break;
                case TemperatureUnitType.Fahrenheit:
                    t.Fahrenheit = value;
                    break;
                default:
                    throw new ArgumentException();
            }
            return t;
        }
        #endregion

        public double ToValue(TemperatureUnitType unit)
        {
            switch (unit)
            {
                case TemperatureUnitType.Kelvin:
                    return Kelvin;
                case TemperatureUnitType.Celsius:
                    return Celsius;
                case TemperatureUnitType.Fahrenheit:
                    return Fahrenheit;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Rounds halves toward positive infinity at dec decimals. With dec 1, 1.25 gives
        /// floor(12.5 + 0.5) / 10 = 1.3, while -1.25 gives floor(-12.5 + 0.5) / 10 = -1.2. NaN is
        /// returned before any scaling.
        /// </summary>
        public double Round(TemperatureUnitType unit, int dec)
        {
            var v = ToValue(unit);
            if (double.IsNaN(v))
            {
                return double.NaN;
            }

            var pwr = (int)Math.Pow(10, dec);
            return Math.Floor(v * pwr + 0.5) / pwr;
        }

        /// <summary>
        /// Supplies the unit suffix for ToString(unit, Precision); any other enum value throws.
        /// </summary>
        public static string UnitName(TemperatureUnitType unit)
        {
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

        /// <summary>
        /// The only accessor of m_Value, and Celsius and Fahrenheit convert through it. Its setter
        /// is private, so values enter only through the factories, XML reading and the + operator.
        /// </summary>
        [XmlIgnore]
        public double Kelvin
        {
            get { return SwapZeroAndNan(m_Value); }
            private set { m_Value = SwapZeroAndNan(value); }
        }

        /// <summary>
        /// This function is its own inverse: a stored 0 reads as NaN, and a NaN written is stored
        /// as 0. As a result default(Temperature) reads as NaN, while 0 K is held internally as NaN
        /// and still reads back as 0.
        /// </summary>
        private static double SwapZeroAndNan(double v)
        {
            if (double.IsNaN(v))
            {
                return 0.0;
            }
            return v == 0.0 ? double.NaN : v;
        }

        /// <summary>
        /// For example, 25 °C is stored as 298.15 K.
        /// </summary>
        [XmlIgnore]
        public double Celsius
        {
            get
            {
                return Kelvin - KelvinOffset;
            }
            private set
            {
                Kelvin = value + KelvinOffset;
            }
        }

        /// <summary>
        /// Converts using K * 9/5 - 459.67. So 273.15 K gives 491.67 - 459.67 = 32 °F, and setting
        /// 32 °F stores 273.15 K.
        /// </summary>
        [XmlIgnore]
        public double Fahrenheit
        {
            get
            {
                return Kelvin * 9.0 / 5.0 - 459.67;
            }
            private set
            {
                Kelvin = (value + 459.67) * 5.0 / 9.0;
            }
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Returns null, as the IXmlSerializable contract expects; the static GetSchema overload
        /// supplies the actual schema.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Loads the schema resource through SchemaUtility, adds it to the given set and returns
        /// its Temperature complex type. A null set throws ArgumentNullException.
        /// </summary>
        public static XmlSchemaComplexType GetSchema(XmlSchemaSet schemaSet)
        {
            if (schemaSet == null) throw new System.ArgumentNullException("schemaSet");
            var schema = SchemaUtility.GetSchema("Cyrivik.Syrevo.Communication.JCDAO.Temperature.xsd");
            var type = SchemaUtility.GetComplexType(schema, "Temperature");
            schemaSet.Add(schema);
            return type;
        }

        /// <summary>
        /// Reads the element through JCDouble and assigns the result as kelvin. The XML value is
        /// therefore in kelvin and passes through the zero/NaN swap.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            JCDouble val = 0.0;
            val.ReadXml(reader);
            Kelvin = val;
        }

        public void WriteXml(XmlWriter writer)
        {
            ((JCDouble)Kelvin).WriteXml(writer);
        }
        #endregion

        #region Equals, GetHashCode, ==, !=, <, >, <=, >=, -, +
        /// <summary>
        /// Two NaN temperatures compare equal here, unlike plain doubles. The != operator stays
        /// consistent by returning false when both are NaN.
        /// </summary>
        public static bool operator ==(Temperature t1, Temperature t2)
        {
            return (t1.IsNaN && t2.IsNaN) || (t1.Kelvin == t2.Kelvin);
        }

        public static bool operator !=(Temperature t1, Temperature t2)
        {
            return (!t1.IsNaN || !t2.IsNaN) && (t1.Kelvin != t2.Kelvin);
        }

        public bool Equals(Temperature obj)
        {
            return (obj.IsNaN && this.IsNaN) || (obj.Kelvin == Kelvin);
        }

        /// <summary>
        /// Only a boxed Temperature can match; any other type, including a plain number, gives
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj != null && obj.GetType() == typeof(Temperature) && this.Equals((Temperature)obj));
        }

        /// <summary>
        /// Hashes the kelvin value, so equal non-NaN temperatures share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return Kelvin.GetHashCode();
        }

        /// <summary>
        /// The ordering operators use plain double comparison, so any comparison with a NaN side is
        /// false; Min and Max depend on that.
        /// </summary>
        public static bool operator <(Temperature t1, Temperature t2)
        {
            return t1.Kelvin < t2.Kelvin;
        }

        public static bool operator >(Temperature t1, Temperature t2)
        {
            return t1.Kelvin > t2.Kelvin;
        }

        public static bool operator >=(Temperature t1, Temperature t2)
        {
            return t1.Kelvin >= t2.Kelvin;
        }

        public static bool operator <=(Temperature t1, Temperature t2)
        {
            return t1.Kelvin <= t2.Kelvin;
        }

        /// <summary>
        /// The difference is taken in kelvin, which equals the difference in Celsius.
        /// </summary>
        public static TemperatureSpan operator -(Temperature t1, Temperature t2)
        {
            return TemperatureSpan.FromKelvin(t1.Kelvin - t2.Kelvin);
        }

        /// <summary>
        /// The sum goes through FromKelvin, so an infinite sum throws ArgumentException, while a
        /// NaN operand gives a NaN result.
        /// </summary>
        public static Temperature operator +(Temperature t1, TemperatureSpan t2)
        {
            return Temperature.FromKelvin(t1.Kelvin + t2.Kelvin);
        }
        #endregion

        /// <summary>
        /// Shows both scales, for example 298.15 K alongside about 25 °C. Printed values may carry
        /// floating-point residue.
        /// </summary>
        public override string ToString()
        {
            return "{" + Kelvin + "K ~ " + Celsius + "°C}";
        }

        #region To conversions
        public string ToString(TemperatureUnitType unit)
        {
            return ToString(unit, 3);
        }

        /// <summary>
        /// The format string "F0" + Precision becomes "F03" for Precision 3, which fixed-point
        /// formatting reads as three decimals. So 25 °C prints as "25.000°C", using the current
        /// culture's decimal separator.
        /// </summary>
        public string ToString(TemperatureUnitType unit, int Precision)
        {
            return (ToValue(unit)).ToString("F0" + Precision) + UnitName(unit);
        }

        /// <summary>
        /// Uses the same mapping as ToValue, with the throw placed after the switch.
        /// </summary>
        public double ToUnit(TemperatureUnitType unit)
        {
            switch (unit)
            {
                case TemperatureUnitType.Kelvin:
                    return Kelvin;
                case TemperatureUnitType.Celsius:
                    return Celsius;
                case TemperatureUnitType.Fahrenheit:
                    return Fahrenheit;
            }
            throw new ArgumentException();
        }
        #endregion
    }
}
