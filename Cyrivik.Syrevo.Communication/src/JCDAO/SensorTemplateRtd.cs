/*
 * RTD sensor description that adds excitation amplitudes, self-heating and a coefficient set to
 * the base template. The coefficients take one of two shapes, RtdCoefCvD or RtdCoefIts90. Both are
 * held through the abstract RtdCoef, so either can be assigned and serialized.
 */
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class SensorTemplateRtd : SensorTemplate
    {
        #region Properties
        public RtdCoef Coef { get; set; }

        public double ExciteAmplNom { get; set; }

        public double ExciteAmplMax { get; set; }

        public double SelfHeating { get; set; }
        #endregion

        #region Ctors
        /// <summary>
        /// Sets the signal type to ResistanceSensor and the mapping to RTD; both stay writable
        /// afterwards.
        /// </summary>
        public SensorTemplateRtd()
        {
            ElecSigType = ElecSigTypeEnum.ResistanceSensor;
            MapMeth = MapMethEnum.RTD;
        }
        #endregion

        /// <summary>
        /// Prints only the RTD-specific values and RespTime; base ranges and calibration data are
        /// not included. A null Coef prints as empty text, because string concatenation treats null
        /// as empty.
        /// </summary>
        public override string ToString()
        {
            return "[Coef:" + Coef
                   + ", RespTime:" + RespTime
                   + ", ExciteAmplNom:" + ExciteAmplNom
                   + ", ExciteAmplMax:" + ExciteAmplMax
                   + ", SelfHeating:" + SelfHeating
                   + "]";
        }
        #region RtdCoef
        /// <summary>
        /// XmlInclude lets XmlSerializer handle either subclass through the abstract Coef property.
        /// The base class itself carries no data.
        /// </summary>
        [XmlInclude(typeof(RtdCoefCvD))]
        [XmlInclude(typeof(RtdCoefIts90))]
        public abstract class RtdCoef
        {
        }

        /// <summary>
        /// Four float coefficients: R0, A, B and C.
        /// </summary>
        public class RtdCoefCvD : RtdCoef
        {
            public float R0 { get; set; }

            public float A { get; set; }

            public float B { get; set; }

            public float C { get; set; }

            public override string ToString()
            {
                return "R0: " + R0 + ", A: " + A + ", B: " + B + ", C:" + C;
            }
        }

        /// <summary>
        /// Thirteen float values, all printed in declaration order by ToString.
        /// </summary>
        public class RtdCoefIts90 : RtdCoef
        {
            public float RTPW { get; set; }

            public float ALR { get; set; }

            public float BLR { get; set; }

            public float CLR { get; set; }

            public float C2LR { get; set; }

            public float C3LR { get; set; }

            public float C4LR { get; set; }

            public float C5LR { get; set; }

            public float AHR { get; set; }

            public float BHR { get; set; }

            public float CHR { get; set; }

            public float DHR { get; set; }

            public float W { get; set; }

            public override string ToString()
            {
                return "[RTPW:" + RTPW
                       + ", ALR:" + ALR
                       + ", BLR:" + BLR
                       + ", CLR:" + CLR
                       + ", C2LR:" + C2LR
                       + ", C3LR:" + C3LR
                       + ", C4LR:" + C4LR
                       + ", C5LR:" + C5LR
                       + ", AHR:" + AHR
                       + ", BHR:" + BHR
                       + ", CHR:" + CHR
                       + ", DHR:" + DHR
                       + ", W:" + W
                       + "]";
            }
        }
        #endregion
    }
}
