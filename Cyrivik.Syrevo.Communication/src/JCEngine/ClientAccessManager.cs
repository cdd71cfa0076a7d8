/*
 * Exposes remote access control by turning each member into a telegram round trip through the
 * shared DorleTiaClient. It raises RemoteStatusChanged when the matching telegram arrives. Nothing
 * is cached: every property read sends a new get request.
 */
using Cyrivik.Syrevo.Communication.Telegrams.JCAPI.AccessManager;
using Cyrivik.Syrevo.Communication.Utilities;

namespace Cyrivik.Syrevo.Communication.JCEngine
{
    internal class ClientAccessManager : DorleTiaClientContainer, IAccessManagerInternal
    {
        public event MethodInvoker RemoteStatusChanged;

        public ClientAccessManager(DorleTiaClient client) : base(client)
        { client.RegisterEventHandler(typeof(Cyrivik.Syrevo.Communication.Telegrams.JCAPI.AccessManager.RemoteStatusChanged), telegram => { RemoteStatusChanged?.Invoke(); }); }

        /// <summary>
        /// Success means the reply carried no Error; the reason for a failure is not passed on.
        /// </summary>
        public bool LogOn() { return (Client.SubmitCallRequestTelegram(new Cyrivik.Syrevo.Communication.Telegrams.JCAPI.AccessManager.LogOn ()).Error == null); }

        public void LogOff() { Client.SubmitCallRequestTelegram(new Cyrivik.Syrevo.Communication.Telegrams.JCAPI.AccessManager.LogOff()); }

        public bool IsLoggedOn { get { return Client.SubmitGetRequestTelegram<Cyrivik.Syrevo.Communication.Telegrams.JCAPI.AccessManager.IsLoggedOn>().Value; } }

        public Cyrivik.Syrevo.Communication.JCDAO.RemoteModeType Mode
        {
            get { return Client.SubmitGetRequestTelegram<Cyrivik.Syrevo.Communication.Telegrams.JCAPI.AccessManager.Mode>().Value; }
            set { Client.SubmitSetRequestTelegram(new Cyrivik.Syrevo.Communication.Telegrams.JCAPI.AccessManager.Mode { Value = value }); }
        }
    }
}
