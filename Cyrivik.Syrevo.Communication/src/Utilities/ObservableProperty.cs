/*
 * Two wrappers hold a value and raise a parameterless Changed event whenever a new value differs
 * from the stored one. The event runs synchronously inside the setter, after the field is updated.
 * Subscribing also calls the new handler once straight away, so a subscriber can act on the
 * current value without waiting for a change.
 */
using System;

namespace Cyrivik.Syrevo.Communication.Utilities
{
    internal class ObservableProperty<T>
    {
        public ObservableProperty()
        {
            m_value = default(T);
        }

        public ObservableProperty(T t)
        {
            m_value = t;
        }

        private event MethodInvoker m_ChangedEvent;

        public event MethodInvoker Changed
        {
            add
            {
                m_ChangedEvent += value;
                // Called right after subscribing, so the handler runs once before any change
                // happens.
                value();
            }
            remove
            {
                m_ChangedEvent -= value;
            }
        }

        private T m_value;
        public T Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // Compares using the stored value's Equals, so setting an equal value raises
                // nothing.
                if (m_value.Equals(value)) return;
                m_value = value;
                if (m_ChangedEvent != null)
                    m_ChangedEvent();
            }
        }
    }

    /// <summary>
    /// Reference-type variant that handles null on either side before calling Equals.
    /// </summary>
    internal class ObservableClassProperty<T> where T : class
    {
        public ObservableClassProperty()
        {
            m_value = default(T);
        }

        public ObservableClassProperty(T t)
        {
            m_value = t;
        }

        private event MethodInvoker m_ChangedEvent;

        public event MethodInvoker Changed
        {
            add
            {
                m_ChangedEvent += value;
                value();
            }
            remove
            {
                m_ChangedEvent -= value;
            }
        }

        private T m_value;
        public T Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // Null to null is no change, and null to a value or a value to null always counts
                // as a change. Otherwise Equals on the stored value decides.
                if (m_value == null && value == null) return;
                if (
                    ((m_value != null) && (value == null)) ||
                    ((m_value == null) && (value != null)) ||
                    !m_value.Equals(value)
                    )
                {
                    m_value = value;
                    if (m_ChangedEvent != null)
                        m_ChangedEvent();
                }
            }
        }
    }
}
