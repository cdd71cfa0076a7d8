/*
 * Holds the TOff, TOff_Ton, TDelta and CF values as JCDouble, plus the two TriacOut flags.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class TriacValues
    {
        public JCDouble TOff { get; set; }

        public JCDouble TOff_Ton { get; set; }

        public JCDouble TDelta { get; set; }

        public JCDouble CF { get; set; }

        public bool TriacOut1 { get; set; }

        public bool TriacOut2 { get; set; }
    }
}
