/*
 * Event arguments carrying one value of any type, settable after construction.
 */
using System;

namespace Cyrivik.Syrevo.Communication.Utilities
{
    public class GenericEventArgs<T> : EventArgs
    {
        public GenericEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}
