using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.Utilities;
namespace Cyrivik.Syrevo.Communication.JCEngine
{
	internal interface IZalmerioEngine
	{
		/// <summary>
		/// These four managers match the ones IDorleTiaClient exposes, but this interface is
		/// internal and never COM-visible.
		/// </summary>
		IAccessManagerInternal AccessManager { get; }
		ICalibratorManagerInternal CalibratorManager { get; }
		ISensorManagerInternal SensorManager { get; }
		ICalibrationTestInternal CalibrationTest {get;}
	}

	/// <summary>
	/// This internal interface exposes more advanced features (reserved by ZalmerioCalc) of the Syrevo DLL.
	/// </summary>
	internal interface IZalmerioEngineInternal : IZalmerioEngine
	{
		/// <summary>
		/// Only the internal variant hands out IInternal, which carries firmware upgrade, state,
		/// event and network members kept out of the public contracts.
		/// </summary>
		IInternal Internal { get; }
	}

}
