using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;

namespace Cyrivik.Syrevo.Communication.Transport
{
    /// <summary>
    /// Implementation of the COM port transport layer over System.IO.Ports.SerialPort.
    /// </summary>
    internal class SerialNativeTransport : ITransport
    {
        private readonly string m_PortName;
        private readonly int m_BaudRate;
        private SerialPort m_SerialPort;

        public SerialNativeTransport(string portName, int baudRate)
        {
            m_PortName = portName;
            m_BaudRate = baudRate;
        }

        /// <summary>
        /// Opens the port; false when it does not exist or cannot be opened.
        /// </summary>
        public bool Open()
        {
            try
            {
                m_SerialPort = new SerialPort(m_PortName, m_BaudRate);
                m_SerialPort.Open();
            }
            catch (Exception e)
            {
                Trace.WriteLine("SerialTransport : Open threw an exception : " + e.Message);
                return false;
            }
            return true;
        }

        public void Close()
        {
            try
            {
                if (m_SerialPort != null)
                    m_SerialPort.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// A COM port has no connection to wait for: it is connected while it is open.
        /// </summary>
        public bool WaitForConnection()
        {
            return IsOpen();
        }

        public Stream TransportStream
        {
            get { return IsOpen() ? m_SerialPort.BaseStream : null; }
        }

        public bool IsOpen()
        {
            return m_SerialPort != null && m_SerialPort.IsOpen;
        }

        /// <summary>
        /// The number of bytes waiting in the receive buffer.
        /// </summary>
        public long Length
        {
            get { return m_SerialPort.BytesToRead; }
        }

        public override string ToString()
        {
            return "COM connection. \r\nPort: " + m_PortName + "\r\nBaud: " + m_BaudRate;
        }
    }
}
