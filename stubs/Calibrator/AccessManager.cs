// Stand-in for the calibrator device: its access manager (log on and remote mode).
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.JCEngine;
using Cyrivik.Syrevo.Communication.Utilities;

namespace CalibratorStandIn
{
    public class AccessManager : IAccessManagerInternal
    {
        private RemoteModeType m_Mode = RemoteModeType.Remote;

        public event MethodInvoker RemoteStatusChanged;

        public bool IsLoggedOn { get; private set; }

        public bool LogOn()
        {
            IsLoggedOn = true;
            CalibratorEngine.Raise(RemoteStatusChanged);
            return true;
        }

        public void LogOff()
        {
            IsLoggedOn = false;
            CalibratorEngine.Raise(RemoteStatusChanged);
        }

        /// <summary>
        /// A setting of the device; DorleTiaServer accepts telegrams other than LogOn only in
        /// Remote mode.
        /// </summary>
        public RemoteModeType Mode
        {
            get { return m_Mode; }
            set
            {
                m_Mode = value;
                CalibratorEngine.Raise(RemoteStatusChanged);
            }
        }
    }
}
