/*
 * Carries a Guid ID and an integer Index as a settable pair, starting as Guid.Empty and 0.
 */
using System;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class WorkorderResultDeleteInfo
    {
        public WorkorderResultDeleteInfo()
        {
            ID = Guid.Empty;
            Index = 0;
        }
        public Guid ID
        {
            get;
            set;
        }
        public int Index
        {
            get;
            set;
        }
    }
}
