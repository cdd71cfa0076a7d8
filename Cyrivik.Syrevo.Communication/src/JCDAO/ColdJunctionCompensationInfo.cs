namespace Cyrivik.Syrevo.Communication.JCDAO
{
    /// <summary>
    /// Cold junction compensation of the thermocouple input: automatic, or manual with a fixed
    /// junction temperature.
    /// </summary>
    public class ColdJunctionCompensationInfo
    {
        public enum CompensationMode { Automatic, Manual }

        public CompensationMode Mode { get; set; }

        public Temperature ManualTemp { get; set; }

        public ColdJunctionCompensationInfo Copy()
        {
            return new ColdJunctionCompensationInfo { Mode = this.Mode, ManualTemp = this.ManualTemp };
        }
    }
}
