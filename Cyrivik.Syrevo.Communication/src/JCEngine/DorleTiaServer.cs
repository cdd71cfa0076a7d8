/*
 * Connects two open transport layers, one serial and one TCP/IP, to the engine's four managers by
 * reflection. At construction it scans the assembly for telegram classes in four manager
 * namespaces and binds each by name to a method, property or event on the matching manager
 * interface. Each received telegram must pass a protocol version check, a remote-mode check and a
 * model restriction check. It then records the channel it came on and runs the handler for its
 * type, which replies on that same channel. Engine events go out as event telegrams on the last
 * recorded channel and block until a matching EventResponse arrives or 20 seconds pass, and
 * failures go back to the sender as an error chain.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.Telegrams;
using Cyrivik.Syrevo.Communication.Telegrams.JCAPI.AccessManager;
using Cyrivik.Syrevo.Communication.Utilities;
using static Cyrivik.Syrevo.Communication.JCDAO.ModelType;
using static Cyrivik.Syrevo.Communication.Utilities.DorleTiamunicationSettings.TransportLayerType;

namespace Cyrivik.Syrevo.Communication.JCEngine
{
  /// <summary>
  /// Must be disposed so that the engine event subscriptions, the transports and any blocked event
  /// senders are released.
  /// </summary>
  internal class DorleTiaServer : IDisposable
  {
    private readonly DorleTia m_DorleTiamunicationCOM;
    private readonly DorleTia m_DorleTiamunicationTCP;
    /// <summary>
    /// Reflection data per telegram type, filled the first time a telegram of that type is handled
    /// and reused after that.
    /// </summary>
    private Dictionary<Type, DelegateInfoContainer> m_DelegateContainerList;
    /// <summary>
    /// One AutoResetEvent per event telegram type: SubmitEventTelegram waits on it and
    /// OnTelegramReceived sets it when an EventResponse of that type arrives.
    /// </summary>
    private Dictionary<Type, AutoResetEvent> m_EventResponseList;
    private bool m_Disposed;
    /// <summary>
    /// Keyed by telegram type; a received type with no entry makes the lookup in OnTelegramReceived
    /// throw, and that becomes an error reply.
    /// </summary>
    private IDictionary<Type, TelegramHandler> m_TelegramHandlers;
    /// <summary>
    /// Telegram types accepted while not remote connected; only LogOn is in the list.
    /// </summary>
    private List<Type> m_AllowedRemoteTelegrams;
    /// <summary>
    /// Closures that remove the handlers HookEventHandler added to engine events; Dispose runs each
    /// one.
    /// </summary>
    private readonly List<MethodInvoker> m_UnhookEventHandlers = new List<MethodInvoker>();
    private bool m_IsPTC;
    /// <summary>
    /// Starts as COM and is overwritten by each accepted incoming telegram; event telegrams are
    /// sent on this channel.
    /// </summary>
    private DorleTiamunicationSettings.TransportLayerType m_ComChannel;
    private IZalmerioEngine Engine { get; set; }
    public bool RemoteConnected { get; set; }

    /// <summary>
    /// Either settings object may be null, and then defaults are used with that object's transport
    /// type forced. Both transports are already open when this returns.
    /// </summary>
    public DorleTiaServer(IZalmerioEngine engine, DorleTiamunicationSettings TCPSettings, DorleTiamunicationSettings COMSettings)
    {
      m_DelegateContainerList = new Dictionary<Type, DelegateInfoContainer>();
      m_EventResponseList = new Dictionary<Type, AutoResetEvent>();
      m_TelegramHandlers = new Dictionary<Type, TelegramHandler>();
      m_ComChannel = COM;
      m_AllowedRemoteTelegrams = new List<Type>()
        {
          typeof (LogOn)
        };
      // Subscribed through the parameter because Engine is assigned only later; Dispose removes it
      // through Engine.
      engine.AccessManager.RemoteStatusChanged += AccessManager_RemoteStatusChanged;

      m_DorleTiamunicationCOM = CreateTransportLayer(COMSettings, COM);
      m_DorleTiamunicationCOM.OnTelegramReceived += (s, e) => HandleTelegramReceived(s, e, COM);

      m_DorleTiamunicationTCP = CreateTransportLayer(TCPSettings, DorleTiamunicationSettings.TransportLayerType.TCPIP);
      m_DorleTiamunicationTCP.OnTelegramReceived += (s, e) => HandleTelegramReceived(s, e, DorleTiamunicationSettings.TransportLayerType.TCPIP);

      Engine = engine;

      ModelType model = Engine.CalibratorManager.CalibratorDevice.Model;
      // Read once here, so IsRestricted uses the model the calibrator reported at construction.
      m_IsPTC = model == PTC_155 || model == PTC_350 || model == PTC_660 || model == PTC_125 || model == PTC_425;

      //Add all telegram types with an appropriate attribute to the telegram handler list
      foreach(Type t in Assembly.GetExecutingAssembly().GetTypes())
      {
        // Types without a TelegramAttribute give an empty array and are still hooked up; only
        // those that set DisableAutoHookUp are skipped.
        TelegramAttribute[] attributes = t.GetCustomAttributes(typeof (TelegramAttribute), true) as TelegramAttribute[];
        if(attributes.Length > 0 && attributes[0].DisableAutoHookUp)
          continue;

        // Types in any other namespace are not hooked up. Each case searches both the public
        // manager interface and its internal one, and the engine object is the target of every
        // call.
        switch(t.Namespace)
        {
          case "Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibratorManager":
            HookUpTelegramType(typeof(ICalibratorManagerInternal), typeof(ICalibratorManager), t, engine.CalibratorManager);
            continue;
          case "Cyrivik.Syrevo.Communication.Telegrams.JCAPI.SensorManager":
            HookUpTelegramType(typeof(ISensorManagerInternal), typeof(ISensorManager), t, engine.SensorManager);
            continue;
          case "Cyrivik.Syrevo.Communication.Telegrams.JCAPI.AccessManager":
            HookUpTelegramType(typeof(IAccessManagerInternal), typeof(IAccessManager), t, engine.AccessManager);
            continue;
          case "Cyrivik.Syrevo.Communication.Telegrams.JCAPI.CalibrationTest":
            HookUpTelegramType(typeof(ICalibrationTestInternal), typeof(ICalibrationTest), t, engine.CalibrationTest);
            continue;
        }
      }
    }

    private void AccessManager_RemoteStatusChanged()
    {
      RemoteConnected = Engine.AccessManager.Mode == RemoteModeType.Remote;
    }

    /// <summary>
    /// The returned layer is already open. For example, if COMSettings is null, the COM layer gets
    /// the defaults from GetDefaultSettings, and its TransportType is set again to the requested
    /// type.
    /// </summary>
    private DorleTia CreateTransportLayer(DorleTiamunicationSettings settings, DorleTiamunicationSettings.TransportLayerType type)
    {
      DorleTiamunicationSettings comSettings;

      if(settings == null)
      {
        comSettings = GetDefaultSettings();
        comSettings.TransportType = type;
      }
      else
      {
        comSettings = settings;
      }

      var dorleTia = new DorleTia();
      dorleTia.SetupTransportLayer(comSettings);
      dorleTia.Open();
      return dorleTia;
    }

    /// <summary>
    /// Fills both the IP and the serial sections, so either transport type can use the result once
    /// the caller sets TransportType.
    /// </summary>
    private DorleTiamunicationSettings GetDefaultSettings()
    {
      DorleTiamunicationSettings comSettings = new DorleTiamunicationSettings();
      comSettings.TransportType = COM;
      comSettings.IPSettings = new TCPIPSettingsType();
      comSettings.IPSettings.IP = "LocalHost";
      comSettings.IPSettings.TCPIPType = TCPIPSettingsType.TCPIPEndType.Server;
      comSettings.IPSettings.Port = DorleTiamunicationSettings.DefaultPort;
      comSettings.COMSettings = new COMSettingsType();
      comSettings.COMSettings.BaudSetting = DorleTiamunicationSettings.DefaultBaudRate;
      comSettings.COMSettings.PortNameSetting = "COM9";
      return comSettings;
    }

    /// <summary>
    /// The telegram class name must match a member name exactly. A method match wins over a
    /// property, and a property over an event, with the public interface searched before the
    /// internal one. When nothing matches, no handler is installed. An overloaded method name makes
    /// GetMethod throw AmbiguousMatchException out of the constructor.
    /// </summary>
    public void HookUpTelegramType(Type managerInternal, Type manager, Type type, object engine)
    {
      //First see if the telegram is a method call
      var method = (manager.GetMethod(type.Name) ?? managerInternal.GetMethod(type.Name));

      if (method != null)
      {
        HookCallHandler(method, type, engine);
        return;
      }

      //Then a property
      var property = (manager.GetProperty(type.Name) ?? managerInternal.GetProperty(type.Name));

      if(property != null)
      {
        HookPropertyHandler(property, type, engine);
        return;
      }

      //Then an event
      var eventInfo = (manager.GetEvent(type.Name) ?? managerInternal.GetEvent(type.Name));

      if(eventInfo != null)
      {
        HookEventHandler(eventInfo, type, engine);
        return;
      }
    }

    private void HookEventHandler(EventInfo eventInfo, Type telegramType, object engine)
    {
      MethodInvoker handler;
      // The handler is a parameterless MethodInvoker, so AddEventHandler only accepts events whose
      // delegate type it matches.
      eventInfo.AddEventHandler(engine, handler = new MethodInvoker(() =>
      {
        if(RemoteConnected)
        {
          // Each raise sends a fresh default instance carrying no event data and blocks the
          // raising thread for up to 20 seconds. Nothing is sent while remote mode is off.
          SubmitEventTelegram( Activator.CreateInstance(telegramType) as Telegram);
        }
      }));
      // Dispose removes the handler again, so the engine does not keep raising into a closed
      // server.
      m_UnhookEventHandlers.Add(() => eventInfo.RemoveEventHandler(engine, handler));
    }

    /// <summary>
    /// The cache entry is created on the first call to the handler, not at hook-up time.
    /// </summary>
    private void HookCallHandler(MethodInfo method, Type telegramType, object engineTarget)
    {
      InstallTelegramHandler(telegramType, e =>
      {
        object param = null;
        DelegateInfoContainer dic;

        if (!m_DelegateContainerList.ContainsKey(telegramType))
        {
          var valueProperty = telegramType.GetProperty("Value");
          dic = new DelegateInfoContainer() {ValueProperty = valueProperty, CallInfo = method};
          m_DelegateContainerList[telegramType] = dic;
        }
        else
        {
          dic = m_DelegateContainerList[telegramType];
        }

        if(dic.ValueProperty != null)
          param = dic.ValueProperty.GetValue(e.Data, null);

        // When the telegram has no Value or it is null, the method is invoked with no arguments,
        // which only fits parameterless methods; any other method throws, and the error goes back
        // as a reply.
        object[] p = null;
        if (param != null)
        {
          var callParams = dic.CallInfo.GetParameters();
          var telegramValueType = dic.ValueProperty.PropertyType;
          // If the telegram's Value fits the single parameter, it is passed whole. Otherwise each
          // method parameter is filled from a Value property of the same name, ignoring case, and
          // of the exact parameter type; without one, a parameter of the Value's own type gets the
          // Value and any other its default.
          if (callParams.Length == 1 && (telegramValueType.IsSubclassOf(callParams[0].ParameterType) || telegramValueType == callParams[0].ParameterType))
          {
            p = new[] {param};
          }
          else
          {
            //We can in this case go on and take the properties out from the object to parse as individual parameters
            p = new object[callParams.Length];
            for(int i = 0; i < callParams.Length;i++)
            {
              // The property must be public, must match the parameter name ignoring case, and must
              // be exactly the parameter type. For example, a Value of type InputAdjustmentInfo
              // and a method taking (JCDouble a, JCDouble b) give p = [Value.A, Value.B].
              var paramProp = telegramValueType.GetProperty(callParams[i].Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase, null, callParams[i].ParameterType, new Type[0], null);
              p[i] = paramProp != null ? paramProp.GetValue(param, null) : (callParams[i].ParameterType == telegramValueType ? param : null);
            }
          }
        }
        // Reflection wraps exceptions from the engine in TargetInvocationException;
        // OnTelegramReceived unwraps one level before replying.
        var result = dic.CallInfo.Invoke(engineTarget, p);

        //void?
        Telegram telegram = null;
        // A non-void result is wrapped in TelegramValue<T> of the return type. For example, a bool
        // result becomes a TelegramValue<bool> whose Value is that result. A void method replies
        // with an empty instance of the request type.
        if(dic.CallInfo.ReturnType != null && dic.CallInfo.ReturnType != typeof(void))
        {
          var genericResponseType = typeof(TelegramValue<>).MakeGenericType(dic.CallInfo.ReturnType);
          telegram = Activator.CreateInstance(genericResponseType) as Telegram;
          var valuePropInfo = genericResponseType.GetProperty("Value", BindingFlags.Public|BindingFlags.Instance);
          valuePropInfo.SetValue(telegram, result, null);
        }
        else
        {
          telegram = Activator.CreateInstance(telegramType) as Telegram;
        }
        
        SubmitCallResponseTelegram(telegram, e);
      });
    }

    /// <summary>
    /// The received telegram must expose a TelegramType property, which selects get or set. Command
    /// types other than GetRequest and SetRequest are ignored and get no reply.
    /// </summary>
    private void HookPropertyHandler(PropertyInfo property, Type telegramType, object engineTarget)
    {
      InstallTelegramHandler(telegramType, e =>
      {
        object param = null;
        DelegateInfoContainer dic;

        if (!m_DelegateContainerList.ContainsKey(telegramType))
        {
          var valueProperty = telegramType.GetProperty("Value");
          var telProp = telegramType.GetProperty("TelegramType");
          dic = new DelegateInfoContainer() { ValueProperty = valueProperty, TypeProperty = telProp, GetSetInfo = property};
          m_DelegateContainerList[telegramType] = dic;
        }
        else
        {
          dic = m_DelegateContainerList[telegramType];
        }

        if (dic.ValueProperty != null)
          param = dic.ValueProperty.GetValue(e.Data, null);

        var teltype = (TelegramCommandType) dic.TypeProperty.GetValue(e.Data, null);
        switch (teltype)
        {
          case TelegramCommandType.GetRequest:
            //Get the get property value from engine
            var getpm = dic.GetSetInfo.GetGetMethod();
            var getvalue = getpm.Invoke(engineTarget, null);

            //Create response telegram
            //Generic
            var getconsInfo = telegramType.GetConstructor(new [] {getpm.ReturnType});
            // The reply is first built through a constructor that takes the property's type.
            // Failing that, a parameterless constructor plus a Value property of exactly that type
            // is used.
            if (getconsInfo != null)
            {
              Telegram telegram = getconsInfo.Invoke(new[] { getvalue }) as Telegram;
              SubmitGetResponseTelegram(telegram, e);
              return;
            }

            //telegram + Value property
            getconsInfo = telegramType.GetConstructor(new Type[0]);
            var getvalueInfo = telegramType.GetProperty("Value", getpm.ReturnType);
            if(getconsInfo != null && getvalueInfo != null)
            {
              var getTelegram = getconsInfo.Invoke(new object[0]);
              getvalueInfo.SetValue(getTelegram, getvalue, null);
              SubmitGetResponseTelegram(getTelegram as Telegram, e);
              return;
            }
            // Caught in OnTelegramReceived and returned to the sender as an error reply to the
            // GetRequest.
            throw new Exception("No appropriate constructor found");
          case TelegramCommandType.SetRequest:
            // The value is null when the telegram has no Value property. The reply is an empty
            // instance carrying only the decoration.
            dic.GetSetInfo.GetSetMethod().Invoke(engineTarget, new[] {param});
            SubmitSetResponseTelegram(Activator.CreateInstance(telegramType) as Telegram, e);
            break;
        }
      });
    }
    /// <summary>
    /// Hooking the same type again replaces the earlier handler.
    /// </summary>
    private void InstallTelegramHandler(Type telegramType, TelegramHandler handler)
    {
      m_TelegramHandlers[telegramType] = handler;
    }

    private void SubmitSetResponseTelegram(Telegram telegram, TelegramEventArg e)
    {
      DecorateTelegram(telegram, TelegramCommandType.SetResponse, e);
      SendTelegram(telegram);
    }

    private void SubmitCallResponseTelegram(Telegram telegram, TelegramEventArg e)
    {
      DecorateTelegram(telegram, TelegramCommandType.CallResponse, e);
      SendTelegram(telegram);
    }

    private void SubmitGetResponseTelegram(Telegram telegram, TelegramEventArg e)
    {
      DecorateTelegram(telegram, TelegramCommandType.GetResponse, e);
      SendTelegram(telegram);
    }

    /// <summary>
    /// The reply goes back on the channel the request arrived on, and ReplySequenceNumber ties it
    /// to the request's sequence number.
    /// </summary>
    private void DecorateTelegram(Telegram t, TelegramCommandType type, TelegramEventArg e)
    {
      t.TelegramType = type;
      t.ComChannel = e.COMChannel;
      t.ReplySequenceNumber = e.SequenceNumber;
    }

    /// <summary>
    /// The WaitOne result is ignored, so a timeout just lets the caller go on. An EventResponse
    /// that arrives while nobody waits leaves the event signalled, so the next wait for that type
    /// returns at once.
    /// </summary>
    private void SubmitEventTelegram(Telegram telegram)
    {
      if(!m_EventResponseList.ContainsKey(telegram.GetType()))
      {
        m_EventResponseList[telegram.GetType()] = new AutoResetEvent(false);
      }
      AutoResetEvent evResp = m_EventResponseList[telegram.GetType()];
      telegram.TelegramType = TelegramCommandType.Event;
      telegram.ComChannel = m_ComChannel;
      SendTelegram(telegram);
      evResp.WaitOne(20000, false);
    }

    /// <summary>
    /// Null telegrams are dropped. A channel value other than COM or TCPIP matches no case, so
    /// nothing is sent.
    /// </summary>
    private void SendTelegram(Telegram telegram)
    {
      if(telegram == null)
        return;
      telegram.ProtocolVersion = Telegram.CURRENT_PROTOCOL_VERSION;

      switch (telegram.ComChannel)
      {
        case COM:
          m_DorleTiamunicationCOM.SendTelegram(telegram);
          break;
        case TCPIP:
          m_DorleTiamunicationTCP.SendTelegram(telegram);
          break;
      }
    }

    /// <summary>
    /// Only older versions are rejected; newer ones and telegrams with null Data pass.
    /// </summary>
    private bool IsProtocolVersionCorrect(TelegramEventArg e)
    {
      if(e.Data != null && e.Data.ProtocolVersion < Telegram.CURRENT_PROTOCOL_VERSION)
      {
        HandleEngineException(e, new IllegalTelegramException(string.Format("Telegram has incorrect protocol version {0}, requires version {1}", e.Data.ProtocolVersion, Telegram.CURRENT_PROTOCOL_VERSION)));
        return false;
      }
      return true;
    }

    /// <summary>
    /// Checks that telegram is allowed in remote mode
    /// </summary>
    private bool IsAllowedRemoteType(TelegramEventArg e)
    {
      //Only allow logon if not connected
      if (!RemoteConnected && !m_AllowedRemoteTelegrams.Contains(e.TelegramType))
      {
        // EventResponse telegrams pass even when not remote connected, so event senders waiting in
        // SubmitEventTelegram can still be released.
        if (e.Data == null || e.Data.TelegramType != TelegramCommandType.EventResponse)
        {
          HandleEngineException(e, new IllegalTelegramException("Telegram not allowed"));
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Checks that telegram is restricted on given model
    /// </summary>
    private bool IsRestricted(TelegramEventArg e)
    {
      if (e.TelegramType != null)
      {
        // Only the first TelegramRestrictedAttribute is checked, and it blocks the telegram only
        // on the PTC models listed in the constructor.
        Object[] attributes = e.TelegramType.GetCustomAttributes(typeof(TelegramRestrictedAttribute), true);
        if (attributes.Length > 0)
        {
          var attribute = attributes[0] as TelegramRestrictedAttribute;
          if (attribute != null && attribute.PTCRestricted && m_IsPTC)
          {
            HandleEngineException(e, new IllegalTelegramException("Telegram restricted"));
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Each failed check has already sent its own error reply. The channel is recorded only after
    /// all three pass, so rejected telegrams do not redirect event telegrams.
    /// </summary>
    private void HandleTelegramReceived(object sender, TelegramEventArg e, DorleTiamunicationSettings.TransportLayerType type)
    {
      if (!IsProtocolVersionCorrect(e))
        return;

      if (!IsAllowedRemoteType(e))
        return;

      if (IsRestricted(e))
        return;

      m_ComChannel = type;
      OnTelegramReceived(sender, e);
    }

    private void OnTelegramReceived(object sender, TelegramEventArg e)
    {
      try
      {
        // EventResponses need no handler; one for a type that never sent an event is dropped.
        if (e.Data.TelegramType == TelegramCommandType.EventResponse)
        {
          if(m_EventResponseList.ContainsKey(e.TelegramType))
          {
            m_EventResponseList[e.TelegramType].Set();
          }
          return;
        }
        TelegramHandler handler = m_TelegramHandlers[e.TelegramType];
        handler(e);
      }
      catch (Exception ex)
      {
        // Unwrapping one level makes the reply show the engine's own exception rather than the
        // reflection wrapper from Invoke.
        HandleEngineException(e, ex.InnerException ?? ex);
      }
    }

    /// <summary>
    /// The error reply is a new default instance of the received type. Its CaughtException chain
    /// mirrors the exception chain; for example, an InvalidOperationException with an inner
    /// IOException becomes two linked CalibratorException entries in that order.
    /// </summary>
    private void HandleEngineException(TelegramEventArg e, Exception ex)
    {
      Exception ce = ex;
      var telegram = Activator.CreateInstance(e.TelegramType) as Telegram;
      telegram.Error = new CalibratorErrorInfo();
      CalibratorException currentCalibratorException = null;
      do
      {
        var calibratorException = new CalibratorException() 
        {
          ExceptionType = ce.GetType().Name,
          Message = ce.Message,
          StackTrace = ce.StackTrace
        };
        // The first pass sets the head of the chain, and each later pass appends to the last entry
        // added.
        if(telegram.Error.CaughtException == null)
        {
          telegram.Error.CaughtException = calibratorException;
          currentCalibratorException = telegram.Error.CaughtException;
        }
        else
        {
          currentCalibratorException.InnerException = calibratorException;
          currentCalibratorException = calibratorException;
        }

        ce = ce.InnerException;
      } while (ce != null);
      
      // Only request telegrams get an error reply. Errors for any other command type are dropped
      // without sending anything, and so are those for a telegram with no Data.
      switch(e.Data?.TelegramType)
      {
        case TelegramCommandType.CallRequest:
          SubmitCallResponseTelegram(telegram, e);
          break;
        case TelegramCommandType.SetRequest:
          SubmitSetResponseTelegram(telegram, e);
          break;
        case TelegramCommandType.GetRequest:
          SubmitGetResponseTelegram(telegram, e);
          break;
      }
    }

    /// <summary>
    /// Engine subscriptions are removed before the transports close, so event handlers do not send
    /// on disposed layers. Setting each wait handle lets blocked event senders return. The
    /// m_Disposed flag makes repeated calls do nothing.
    /// </summary>
    public void Dispose()
    {
      if (!m_Disposed)
      {
        Engine.AccessManager.RemoteStatusChanged -= AccessManager_RemoteStatusChanged;
        m_UnhookEventHandlers.ForEach(unhook => unhook());

        if (m_DorleTiamunicationCOM != null)
        {
          m_DorleTiamunicationCOM.Dispose();
        }

        if (m_DorleTiamunicationTCP != null)
        {
          m_DorleTiamunicationTCP.Dispose();
        }

        //Release incase anybody is waiting
        foreach (var ev in m_EventResponseList)
        {
          if(ev.Value != null)
          {
            ev.Value.Set();
          }
        }

        GC.SuppressFinalize(this);

        m_Disposed = true;
      }
    }

    /// <summary>
    /// The call handler fills ValueProperty and CallInfo, and the property handler fills
    /// ValueProperty, TypeProperty and GetSetInfo. As a struct, each dictionary read returns a
    /// copy.
    /// </summary>
    private struct DelegateInfoContainer
    {
      public PropertyInfo ValueProperty { get; set; }
      public PropertyInfo TypeProperty { get; set; }
      public MethodInfo CallInfo { get; set; }
      public PropertyInfo GetSetInfo { get; set; }
    }
  }
}
