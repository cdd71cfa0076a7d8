/*
 * Plain data copy of an exception's type name, message and stack trace. InnerException links
 * further copies, so a whole exception chain can be carried as data.
 */
using System;

namespace Cyrivik.Syrevo.Communication.Telegrams
{
    /// <summary>
    /// Traceobject for calibrator exception
    /// </summary>
    public class CalibratorException
    {
        public String ExceptionType { get; set; }
        public String Message { get; set; }
        public String StackTrace { get; set; }
        public CalibratorException InnerException { get; set; }
    }
}
