/*
 * Exception types for the communication layer. DorleTiaServerException has only the default
 * constructor and carries a CalibratorException data copy. The six other types only pass a message
 * to Exception.
 */
using System;
using Cyrivik.Syrevo.Communication.Telegrams;

namespace Cyrivik.Syrevo.Communication.Utilities
{
    public class DorleTiaServerException : Exception
    {
        /// <summary>
        /// Set after construction; since no message is passed to the base, Message keeps
        /// Exception's default text.
        /// </summary>
        public CalibratorException ServerExceptionThrown { get; set; }
    }

    public class IllegalTelegramException : Exception
    {
        public IllegalTelegramException(string message)
            : base(message)
        {
        }
    }

    public class IllegalTemperatureException : Exception
    {
        public IllegalTemperatureException(string message)
            : base(message)
        {
        }
    }

    public class SubmitTimeoutException : Exception
    {
        public SubmitTimeoutException(string message)
            : base(message)
        {
        }
    }

    public class SendFailedException : Exception
    {
        public SendFailedException(string message)
            : base(message)
        {
        }
    }

    public class EventReplyTimeoutException : Exception
    {
        public EventReplyTimeoutException(string message)
            : base(message)
        {
        }
    }

    public class EngineException : Exception
    {
        public EngineException(string message)
            : base(message)
        {
        }
    }
}
