/*
 * Holds an inclusive temperature range, tests values against it, intersects it with another range,
 * or clones it.
 */
namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class MinMaxTemperatureInfo
    {
        public Temperature MaxTemperature { get; set; }

        public Temperature MinTemperature { get; set; }

        public bool WithinLimits(Temperature temp)
        {
            return temp <= MaxTemperature && temp >= MinTemperature;
        }

        public MinMaxTemperatureInfo GetNarrowestLimits(MinMaxTemperatureInfo info)
        {
            // Takes the lower maximum and the higher minimum: [0,100] with [10,80] gives [10,80],
            // while [0,50] with [60,100] gives min 60 and max 50, a range that no value lies
            // within.
            return new MinMaxTemperatureInfo { MaxTemperature = MaxTemperature > info.MaxTemperature ? info.MaxTemperature : MaxTemperature, MinTemperature = MinTemperature < info.MinTemperature ? info.MinTemperature : MinTemperature };
        }

        public MinMaxTemperatureInfo Copy()
        {
            return new MinMaxTemperatureInfo { MaxTemperature = this.MaxTemperature, MinTemperature = this.MinTemperature };
        }
    }
}
