using System;
using System.Runtime.InteropServices;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.Utilities;
using Cyrivik.Syrevo.Communication;

namespace Cyrivik.Syrevo.Communication.JCEngine
{
    /// <summary>
    /// Defines COM-Visible Interface.
    /// </summary>
    [Guid( "97BD932E-1D44-495f-B71A-06C281A1F031" )]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    [ComVisible( true )]
    public interface IDorleTiaClient
    {
        /// <summary>
        /// Opens a connection with the calibrator via TCP/IP.
        /// </summary>
        /// <param name="ip">The IP.</param>
        /// <returns>true if connection is oppened, false oterwise</returns>
        bool OpenTCPIPConnection( Byte[] ip );
        /// <summary>
        /// Opens a connection with the calibrator via COM port.
        /// </summary>
        /// <param name="comPort">The COM port.</param>
        /// <returns>true if connection is oppened, false oterwise</returns>
        bool OpenCOMConnection( int comPort );
        /// <summary>
        /// Opens a connection with the calibrator.
        /// </summary>
        /// <returns>true if connection is oppened, false oterwise</returns>
        bool Open();
        /// <summary>
        /// Gets the access manager.
        /// </summary>
        /// <value>
        /// The access manager.
        /// </value>
        IAccessManagerInternal AccessManager
        {
            // This interface is exposed to COM as IUnknown-based with a fixed GUID, so COM clients
            // bind to its members by declaration order; adding, removing or reordering members
            // changes the layout those clients expect.
            get;
        }
        /// <summary>
        /// Gets the calibrator manager.
        /// </summary>
        /// <value>
        /// The calibrator manager.
        /// </value>
        ICalibratorManagerInternal CalibratorManager
        {
            // The internal manager type is returned here, so COM callers also reach the members
            // that ICalibratorManagerInternal adds on top of ICalibratorManager.
            get;
        }
        /// <summary>
        /// Gets the sensor manager.
        /// </summary>
        /// <value>
        /// The sensor manager.
        /// </value>
        ISensorManagerInternal SensorManager
        {
            get;
        }
        /// <summary>
        /// Gets the calibration test.
        /// </summary>
        /// <value>
        /// The calibration test.
        /// </value>
        ICalibrationTestInternal CalibrationTest
        {
            get;
        }
    }
}
