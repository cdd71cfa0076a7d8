/*
 * Plain data holder with three public fields and no behaviour; the Guid attribute fixes its COM
 * class identifier.
 */
using System;
using System.Runtime.InteropServices;
using RemObjects.Hydra;
using System.Management;
using System.Windows.Forms;

namespace Cyrivik.Syrevo.Communication
{
    [Guid("A126EC54-977E-4b09-A029-C0F4DEFB6E15")]
    public class ComObj
    {
        public int       PortNo;
        public string    PortNameID;
        public string    DeviceListName;

        /// <summary>
        /// Sets nothing, so PortNo starts at 0 and both strings start null.
        /// </summary>
        public ComObj()
        {
        }
	}
}
