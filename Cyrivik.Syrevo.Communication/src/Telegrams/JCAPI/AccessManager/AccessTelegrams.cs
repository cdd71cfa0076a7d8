using System.Runtime.InteropServices;
using Cyrivik.Syrevo.Communication.JCDAO;
namespace Cyrivik.Syrevo.Communication.Telegrams.JCAPI.AccessManager
{

    /// <summary>
    /// Telegram that carries no value; LogOn has no payload, only its type.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class LogOn : Telegram
    {

    }

    /// <summary>
    /// Telegram that carries no value, the counterpart to LogOn.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class LogOff : Telegram
    {

    }

    /// <summary>
    /// Reports the log-on state as a bool.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class IsLoggedOn : TelegramValue<bool>
    {
    }

    /// <summary>
    /// Specifies the access mode in case of one or more aux applications connected e.g. VRS, WebSite
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class Mode : TelegramValue<RemoteModeType>
    {
    }

    /// <summary>
    /// Notification with no payload; the receiver must query Mode for the new state.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class RemoteStatusChanged : Telegram
    {
    }

}
