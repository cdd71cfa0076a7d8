using System;

namespace Cyrivik.Syrevo.Communication.Utilities
{
    /// <summary>
    /// Records how far a manager interface member is implemented, its release number, a note and
    /// whether the user interface uses it. It carries data only; members are called as usual.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class InterfaceStatusAttribute : Attribute
    {
        public enum Status { Done, NotDone }

        public enum UIStatus { Implemented, NotImplemented, ZalmerioCalcOnly }

        public InterfaceStatusAttribute(Status status, int release, string note, UIStatus uiStatus)
        {
            ImplementationStatus = status;
            Release = release;
            Note = note;
            UserInterfaceStatus = uiStatus;
        }

        public Status ImplementationStatus { get; private set; }
        public int Release { get; private set; }
        public string Note { get; private set; }
        public UIStatus UserInterfaceStatus { get; private set; }
    }
}
