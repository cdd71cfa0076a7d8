using System;

namespace Cyrivik.Syrevo.Communication.Telegrams
{
    /// <summary>
    /// Marks a telegram type; with DisableAutoHookUp set, DorleTiaServer does not hook it up to a
    /// manager member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TelegramAttribute : Attribute
    {
        public bool DisableAutoHookUp { get; set; }
    }
}
