/*
 * Serializable wrapper carrying one CalibratorException as its only content.
 */
using System;

namespace Cyrivik.Syrevo.Communication.Telegrams
{
    [Serializable]
    public class CalibratorErrorInfo
    {
        public CalibratorException CaughtException { get; set; }
    }
}
