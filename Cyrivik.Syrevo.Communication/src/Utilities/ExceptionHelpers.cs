using System;
using System.Diagnostics;

namespace Cyrivik.Syrevo.Communication.Utilities
{
    /// <summary>
    /// Reports caught exceptions where the library's other diagnostics go: the trace listeners.
    /// </summary>
    internal static class ExceptionHelpers
    {
        public static void DumpException(Exception e)
        {
            Trace.WriteLine("Exception: " + e);
        }
    }
}
