/*
 * Defines the base message exchanged with the calibrator and the many typed messages built on it.
 * Telegram holds the fields every message shares: a reply sequence number serialized as the XML
 * attribute Seq, a protocol version, a command type, error info, and a transport channel excluded
 * from XML. TelegramValue<T> adds a single Value payload. Each nested class subclasses
 * TelegramValue<T> or Telegram, so the class names the command and T fixes its payload type.
 * GetInheritedTypes uses reflection to collect every subclass of Telegram in the declaring
 * assembly.
 */
namespace Cyrivik.Syrevo.Communication.Telegrams
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Xml.Serialization;
    using Utilities;

    public class Telegram
    {
        /// <summary>
        /// As a const, the value 1 is copied at compile time into each assembly that reads it.
        /// Changing it means rebuilding those assemblies as well.
        /// </summary>
        public const int CURRENT_PROTOCOL_VERSION = 1;
        /// <summary>
        /// XmlSerializer writes this as an attribute named Seq on the telegram element, not as a
        /// child element. Renaming the property keeps the XML name.
        /// </summary>
        [XmlAttribute("Seq")]
        public int ReplySequenceNumber { get; set; }

        /// <summary>
        /// Not set from CURRENT_PROTOCOL_VERSION here, so it stays 0 until something assigns it.
        /// </summary>
        public int ProtocolVersion { get; set; }
        public TelegramCommandType TelegramType { get; set; }

        /// <summary>
        //  Return error information for a given command
        /// </summary>
        public CalibratorErrorInfo Error { get; set; }

        /// <summary>
        /// XmlIgnore keeps the channel out of the XML form. After an XML round trip it comes back
        /// as the enum default.
        /// </summary>
        [XmlIgnore]
        public DorleTiamunicationSettings.TransportLayerType ComChannel;

        /// <summary>
        /// Returns all the inherited types of the Telegram object using reflection
        /// </summary>
        /// <returns>array of Telegram objects</returns>
        public static Type[] GetInheritedTypes()
        {
            // Only the assembly that declares Telegram is scanned, so subclasses defined in other
            // assemblies are not returned.
            Assembly asse = typeof(Telegram).Assembly;
            Type[] types = asse.GetTypes();
            List<Type> ts = new List<Type>();
            foreach (Type type in types)
            {
                // Starts at the direct base, so Telegram itself is never added, but indirect
                // subclasses count. For CalibrationTestCommand the chain is
                // TelegramValue<CalibrationTestCmd>, then Telegram, which matches on the second
                // step. The open generic TelegramValue<T> also has Telegram as its base, so it is
                // returned too. The walk ends at object, or at null for interfaces.
                for (Type t = type.BaseType; t != null && t != typeof(Object); t = t.BaseType)
                {
                    if (t == typeof(Telegram))
                    {
                        ts.Add(type);
                        // Stops the walk at the first match, so each type is added at most once.
                        break;
                    }
                }
            }
            // The order follows Assembly.GetTypes, which promises no particular order.
            return ts.ToArray();
        }
    }
    /// <summary>
    /// Value is the only payload. The concrete subclass, not T, identifies the command:
    /// SetupPartialWorkOrder, AutoStepWorkOrder, SwitchTestWorkOrder and WorkorderAdd all carry
    /// WorkOrderInfo.
    /// </summary>
    [Serializable]
    public class TelegramValue<T> : Telegram
    {
        public T Value { get; set; }
    }

    namespace JCAPI
    {
        namespace CalibrationTest
        {
            using Cyrivik.Syrevo.Communication.JCDAO;

            /// <summary>
            /// ClassInterfaceType.None stops COM interop from generating a class interface. COM
            /// clients reach these classes only through interfaces they implement or through late
            /// binding.
            /// </summary>
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class CalibrationTestCommand : TelegramValue<CalibrationTestCmd> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class CurrentWorkOrder : TelegramValue<Guid> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class Status : TelegramValue<CalibrationTestStatus> { }
            /// <summary>
            /// Represents the result of an attempted run of a work order, either by stepping or by running whole.
            /// </summary>
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class CurrentResult : TelegramValue<CalibrationTestResultInfo> { }

            /// <summary>
            /// Derives from Telegram directly, so it has no Value. The type alone is the message.
            /// </summary>
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class CalibrationTestStatusChanged : Telegram { }
            /// <summary>
            /// convenience for encapsulating setting up a partial workorder
            /// </summary>
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class SetupPartialWorkOrder : TelegramValue<WorkOrderInfo>{ }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class AutoStepWorkOrder : TelegramValue<WorkOrderInfo>{}
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class SwitchTestWorkOrder : TelegramValue<WorkOrderInfo>{}

            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class AutoStepResults : TelegramValue<WorkOrderInfo[]> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class SwitchTestResults : TelegramValue<WorkOrderInfo[]> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class WorkorderAdd : TelegramValue<WorkOrderInfo> { }
            /// <summary>
            /// WorkorderDelete and DeleteAllWorkorderResults both carry a Guid. Only the type tells
            /// the two requests apart.
            /// </summary>
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class WorkorderDelete : TelegramValue<Guid> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class DeleteAllWorkorderResults : TelegramValue<Guid> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class WorkorderDeleteResult : TelegramValue<WorkorderResultDeleteInfo> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class Workorders : TelegramValue<WorkOrderInfo[]> { }
        }

        namespace CalibratorManager
        {
            using Cyrivik.Syrevo.Communication.JCDAO;

            /// <summary>
            /// SaveSettings and LoadSettings share an Int32 payload and differ only by type.
            /// </summary>
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class SaveSettings : TelegramValue<Int32> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class LoadSettings : TelegramValue<Int32> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class CalibratorDevice : TelegramValue<CalibratorDeviceInfo> { }
            /// <summary>
            /// Carries no payload beyond the base fields. Sending the type itself is the request.
            /// </summary>
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class SetFactoryDefaults : Telegram { }
            /// <summary>
            /// This and the other DateTime telegrams in this block share one payload type. The
            /// class alone says which date or clock value is meant.
            /// </summary>
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class CalibrationDate : TelegramValue<DateTime> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class RIBCalibrationDate : TelegramValue<DateTime> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class SIBCalibrationDate : TelegramValue<DateTime> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class CalibratorUptime : TelegramValue<TimeSpan> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class CalibratorClock : TelegramValue<DateTime> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class CalibratorTimeToUtc : TelegramValue<DateTime> { }
            [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
            public class CalibratorTimeFromUtc : TelegramValue<DateTime> { }
        }
    }
}
