/*
 * Thermocouple sensor description built on the base template. It adds the thermocouple type, the
 * cold-junction source, coefficients for an optional built-in RTD, thermocouple coefficients and
 * sensor impedance. Its constructor fixes the signal type and mapping method.
 */
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    /// <summary>
    /// Registers the nested and base enum types with XmlSerializer alongside the class.
    /// </summary>
    [XmlInclude(typeof(SensorTemplateTc.TypeEnum))]
    [XmlInclude(typeof(SensorTemplateTc.CJSourceEnum))]
    [XmlInclude(typeof(SensorTemplate.ElecSigTypeEnum))]
    [XmlInclude(typeof(SensorTemplate.MapMethEnum))]
    public class SensorTemplateTc : SensorTemplate
    {
        public TypeEnum Type { get; set; }

        public bool BuildInRtdForCjc { get; set; }

        public float RtdCoefR0 { get; set; }

        public float RtdCoefA { get; set; }

        public float RtdCoefB { get; set; }

        public float RtdCoefC { get; set; }

        public CJSourceEnum CJSource { get; set; }

        public float TcCoefA { get; set; }

        public float TcCoefB { get; set; }

        public float TcCoefC { get; set; }

        public double SensorImped { get; set; }

        #region Enum TypeEnum
        /// <summary>
        /// Explicit values fix each type's integer form; NonStandard sits at 8, between the
        /// lettered types.
        /// </summary>
        public enum TypeEnum
        {
            B = 0,
            E = 1,
            J = 2,
            K = 3,
            N = 4,
            R = 5,
            S = 6,
            T = 7,
            NonStandard = 8,
            L = 9,
            U = 10,
            XK = 11,
            BP = 12,
            C = 13,
            CjcOnly = 14,
        }
        /// <summary>
        /// Equals L, value 9. Values from 9 upward are L, U, XK, BP, C and CjcOnly, so a comparison
        /// such as Type &gt;= FirstCyrivikExtendedType selects exactly those.
        /// </summary>
        public const TypeEnum FirstCyrivikExtendedType = TypeEnum.L;
        #endregion

        #region Enum CJSourceEnum
        public enum CJSourceEnum
        {
            CjcRequired = 0,
            Compensated = 1,
        }
        #endregion

        #region Ctors
        /// <summary>
        /// Sets the signal type to VoltageSensor and the mapping to Thermocouple; both remain
        /// writable.
        /// </summary>
        public SensorTemplateTc()
        {
            ElecSigType = ElecSigTypeEnum.VoltageSensor;
            MapMeth = MapMethEnum.Thermocouple;
        }
        #endregion

        /// <summary>
        /// Prints its own fields plus RespTime, but none of the other base values.
        /// </summary>
        public override string ToString()
        {
            return "[Type:" + Type
                   + ", BuildInRtdForCjc:" + BuildInRtdForCjc
                   + ", RtdCoefR0:" + RtdCoefR0
                   + ", RtdCoefA:" + RtdCoefA
                   + ", RtdCoefB:" + RtdCoefB
                   + ", RtdCoefC:" + RtdCoefC
                   + ", CJSource:" + CJSource
                   + ", TcCoefA:" + TcCoefA
                   + ", TcCoefB:" + TcCoefB
                   + ", TcCoefC:" + TcCoefC
                   + ", SensorImped:" + SensorImped
                   + ", RespTime:" + RespTime
                   + "]";
        }
    }
}
