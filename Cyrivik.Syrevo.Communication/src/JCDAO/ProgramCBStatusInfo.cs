/*
 * Reports a CB programming status with an integer progress value.
 */
using System;
using Cyrivik.Syrevo.Communication.Utilities;

namespace Cyrivik.Syrevo.Communication.JCDAO
{
    public class ProgramCBStatusInfo
    {
        public CBStatus Status { get; set; }

        public int Progress { get; set; }
    }
}
