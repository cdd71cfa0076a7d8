/*
 * Holds an RTD's wire count, measuring current and true-ohm flag, and compares instances field by
 * field.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
     [Serializable]
    public class RTDConfigInfo
    {
        public int Wires { get; set; }

        public JCDouble MeasuringCurrent { get; set; }

        public bool UseTrueOhm { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            RTDConfigInfo rtdInfo = obj as RTDConfigInfo;
            if (rtdInfo == null)
                return false;

            // MeasuringCurrent is compared as a double through the implicit conversion, so two NaN
            // currents count as unequal.
            return rtdInfo.UseTrueOhm == this.UseTrueOhm && rtdInfo.Wires == this.Wires && 
                rtdInfo.MeasuringCurrent == this.MeasuringCurrent;
        }
    }
}
