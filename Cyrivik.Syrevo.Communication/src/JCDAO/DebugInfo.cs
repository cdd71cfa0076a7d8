/*
 * Carries diagnostic readings: the last control board connect time, the reset cause text and the
 * CPU load.
 */
using System;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class DebugInfo
    {
        public DateTime LastControlBoardConnect { get; set; }

        public string ResetCause { get; set; }

        public int CpuLoad { get; set; }
    }
}
