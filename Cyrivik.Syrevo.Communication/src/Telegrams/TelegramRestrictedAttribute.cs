using System;

namespace Cyrivik.Syrevo.Communication.Telegrams
{
    /// <summary>
    /// Marks a telegram as PTC or VRS only
    /// </summary>
    public class TelegramRestrictedAttribute : Attribute
    {
        /// <summary>
        /// The value is passed in the constructor so it can be given in the attribute usage, as in
        /// [TelegramRestricted(true)].
        /// </summary>
        public TelegramRestrictedAttribute(bool ptcRestricted)
        {
            // Every usage shown passes true, so no telegram shown here is explicitly marked as
            // unrestricted.
            PTCRestricted = ptcRestricted;
        }
        /// <summary>
        /// Sometimes marked as remote calibrator only
        /// </summary>
        public bool PTCRestricted { get; set; }
    }
}
