namespace Cyrivik.Syrevo.Communication.Transport
{
    /// <summary>
    /// The COM port transport DorleTia picks on WinCE; it works like SerialNativeTransport.
    /// </summary>
    internal class SerialTransport : SerialNativeTransport
    {
        public SerialTransport(string portName, int baudRate)
            : base(portName, baudRate)
        {
        }
    }
}
