/*
 * Adapts a calibrator connection to a host that calls numbered methods with flat structs such as
 * TCalDate, TReadings and TTedsData. The connection is one DorleTiaClient made by the constructor.
 * Methods copy fields between those structs and the client's access, calibrator, sensor and
 * work-order managers, converting units, time zones and integer codes on the way. Open forwards to
 * the client's Open, and Close logs off and disposes the client. Settings change by reading a
 * whole info object, patching it and assigning it back. Some failures are logged through
 * DumpException and become false, -1 or -99999, while others reach the caller.
 */
using System;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Cyrivik.Syrevo.Communication.JCEngine;
using Cyrivik.Syrevo.Communication.JCDAO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Management;
using Microsoft.Win32;

namespace Cyrivik.Syrevo.Communication
{
	//! @brief The .NET Plugin server instance.
	/*! We are implementing the 'IZalmerioInterface' interface in this instance (refer to the DAO.cs). */
	public class ZalmerioInterfaceClient : NonVisualPlugin, IZalmerioInterface
	{
		/*! This object is the entry-point for all of the ZALMERIO XTC's functionality. */
		private readonly DorleTiaClient m_DorleTiaClient;
		/// <summary>
		/// Returns the client's own AccessManager object, the same one that Remote_2, Logon_1,
		/// GetInput and Close use for IsLoggedOn, LogOn, LogOff and Mode. A log-on or log-off done
		/// through it is therefore seen by those methods.
		/// </summary>
		public Cyrivik.Syrevo.Communication.JCEngine.IAccessManager AccessManager()
		{
			return m_DorleTiaClient.AccessManager;
		}
		public void Test()
		{
			// Shows a modal message box, so the call does not return until the user closes it.
			MessageBox.Show("Plugin woadsfasdfrks!");
		}
		/// <summary>
		/// Messages are appended to ZALMERIO_Dump.txt in the current directory. If the file cannot
		/// be written, the event log is used instead.
		/// </summary>
		public void DumpException(string Ermsg)
		{
			// The dump file path is rebuilt from the process's current directory on each call, so
			// changing the working directory sends later entries to another file. Each call opens
			// the file in append mode, writes one line starting with "DorleTiaClient plugin:" and
			// closes it. This is why it also serves for trace lines, such as the Open result and
			// the Logon_1 steps.
			var dumpFile = Directory.GetCurrentDirectory() + "\\ZALMERIO_Dump.txt";
			try{
				using ( StreamWriter sw = new StreamWriter(dumpFile, true) )
				{
					sw.WriteLine("DorleTiaClient plugin:" + Ermsg);
					sw.Close();
				}
			}catch(Exception ex)
			{
				// Only the message of the write failure reaches the event log here, so the text in
				// Ermsg is not recorded. An exception thrown inside this catch block goes to the
				// caller of DumpException.
				EventLog eventLog = new EventLog();
				eventLog.Source = "DorleTiaClient plugin";
				eventLog.WriteEntry(ex.Message);
			}
		}
		private Cyrivik.Syrevo.Communication.JCDAO.TemperatureUnitType TempUnitToXTC(int Tunit)
		{
			// Turns the host's unit code into the device enum: 0 Celsius, 1 Fahrenheit, 2 Kelvin.
			// Any other code, such as 3 or -1, falls back to Celsius, so SetTempUnit_14 never
			// rejects a code.
			switch (Tunit) 
			{
				case 0:
					return TemperatureUnitType.Celsius;
				case 1:
					return TemperatureUnitType.Fahrenheit;
				case 2:
					return TemperatureUnitType.Kelvin;
				default:
					return TemperatureUnitType.Celsius;
			}
		}
		private int TempUnitFromXTC(Cyrivik.Syrevo.Communication.JCDAO.TemperatureUnitType Tunit)
		{
			// Inverse of TempUnitToXTC, so codes 0, 1 and 2 survive a round trip unchanged. An
			// enum value outside the three cases is reported as 0, the same code as Celsius.
			switch (Tunit) 
			{
				case TemperatureUnitType.Celsius:
					return 0;
				case TemperatureUnitType.Kelvin:
					return 2;
				case TemperatureUnitType.Fahrenheit:
					return 1;
				default:
					return 0;
			}
		}
		//! \anchor zalmeRio_CLIENT class constructor.
		public ZalmerioInterfaceClient()
		{
			// The constructor is called once the server is activated, and serves as the ideal place
			// to initialize instance variables.
			try{
				// If construction fails, the failure is only logged and m_DorleTiaClient stays
				// null. Open checks for this and returns false.
				m_DorleTiaClient = new DorleTiaClient();
			}catch (Exception ex)
			{
				// Logs the exception's ToString, then its stack trace, then the inner exception's
				// message, each on its own line; most catch blocks below use this same layout. The
				// inner part is an empty string when there is no inner exception.
				DumpException("[ZalmerioInterfaceClient] Constructor Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
			}
		}
		/*! \brief Closes the communication port.

		\return void
		*/
		public void Close()
		{
			try{
				// Log-off is tried only when a session exists. A failure from it is caught and
				// logged, so the Dispose below still runs.
				if (m_DorleTiaClient.AccessManager.IsLoggedOn)
				{
					m_DorleTiaClient.AccessManager.LogOff();
				}
			}catch (Exception ex)
			{
				DumpException("[ZalmerioInterfaceClient] Constructor Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
			}
			m_DorleTiaClient.Dispose();
		}
		public bool Open()
		{
			// Ok stays false unless the client exists and its Open returns true. An exception from
			// Open is logged and also yields false, so the host sees one boolean for every kind of
			// failure. Each outcome, including a null client, is written to the dump file.
			bool Ok = false;
			try{
				if (m_DorleTiaClient != null)
				{
					Ok = m_DorleTiaClient.Open();
					if (Ok)
						DumpException("[Dorletia Open] Open() - OK");
					else
						DumpException("[Dorletia Open] Open() - Fail");
				}
				else
					DumpException("[Dorletia Open] m_DorleTiaClient is = null - FAIL");
			}catch (Exception ex)
			{
				DumpException("[Dorletia Open] Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
			}
			return Ok;
		}
		/*! \brief Serializes the WorkOrderInfo structure(s) into the xml file RTCWorkorder.xml in the current directory.

		\param WorkOrderInfo[] W_orders, the workorders to serialize.
		\return void
		*/
		private void SerializeWorkOrder(Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo[] W_orders)
		{
			// Writes the array to RTCWorkorder.xml relative to the current directory, replacing
			// any earlier file. An exception from the serializer reaches the caller.
			XmlSerializer serializer = new XmlSerializer(typeof(Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo[]));
			TextWriter textWriter = new StreamWriter(@"RTCWorkorder.xml");
			serializer.Serialize(textWriter, W_orders);
			textWriter.Close();
		}
		/*! \brief Deserializes an XML file into the WorkOrderInfo structure(s).

		\param WorkOrderInfo W_order, a reference to the workorder (XML file path is hardcoded).
		\return void
		*/
		private void DeSerializeWorkOrder(ref Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo W_Order)
		{
			// Reads the fixed file XMLWoAdd.xml from the current directory and replaces W_Order
			// with the result, ignoring the value passed in. FileMode.Open requires the file to
			// exist, otherwise the exception reaches the caller.
			XmlSerializer serializer = new XmlSerializer(typeof(Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo));
			FileStream myFileStream = new FileStream("XMLWoAdd.xml", FileMode.Open);
			W_Order = ((Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo) (serializer.Deserialize(myFileStream)));
			myFileStream.Close();
		}
		public void ConvrtFromUtc(ref TCalDate Wo_Date)
		{
			// Seconds are set to zero because TCalDate carries only year to minute. An invalid
			// field, such as month 0, makes the DateTime constructor throw to the caller.
			DateTime cDt = new DateTime(Wo_Date.year,Wo_Date.month,Wo_Date.day,Wo_Date.Hour,Wo_Date.Minute,0);
			// A DateTime built from parts has Kind Unspecified, which ToLocalTime treats as UTC.
			// The device date is taken as UTC and shifted to local time.
			DateTime lcDt = cDt.ToLocalTime();
			// Every field is rewritten because the shift can cross a day, month or year. At UTC+1,
			// 23:30 on the last day of a year becomes 00:30 on the first day of the next. The byte
			// casts keep their values because month, day, hour and minute all fit in a byte.
			Wo_Date.year = lcDt.Year;
			Wo_Date.month =(byte) lcDt.Month;
			Wo_Date.day =(byte) lcDt.Day;
			Wo_Date.Hour = (byte) lcDt.Hour;
			Wo_Date.Minute = (byte) lcDt.Minute;
		}
		/// <summary>
		/// Fills info for the host after a log-on request. The do/while(true) runs only once: break
		/// is the early successful exit and return the failed one. Nothing here logs on or off. On
		/// only decides whether an already logged-off device ends the call with InfoValid true.
		/// </summary>
		public void Logon_1(bool On, ref TCalibInfo info)
		{
			DumpException("[DorleTia Logon_1] Call AccessManager.loggedOn : On="+On.ToString());
			do 
			{
				try{
					// When the device is logged off and the host asked for off, there is nothing
					// to read, so info is marked valid and every other field is left as passed.
					if (!m_DorleTiaClient.AccessManager.IsLoggedOn && !On)
					{
						DumpException("[DorleTia Logon_1] AccessManager.loggedOff - Already LoggedOff");
						info.InfoValid = true;
						break ;
					}
				}catch (Exception ex)
				{
					DumpException("[Dorletia Logon_1] AccessManager.Islogged Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
					// An exception from IsLoggedOn returns before info is touched, so InfoValid
					// keeps whatever value the caller passed in.
					return ;
				}
				// From here on, every early return leaves InfoValid false. Returns before the date
				// read also leave Calibrated at the 2000-01-01 placeholder and ProtocolVersion at
				// 0.
				info.InfoValid = false;
				/* Init the struct completely where default is wrong or not convenient.  */
				info.Calibrated = "2000-01-01";
				info.ProtocolVersion = 0;
				CalibratorDeviceInfo CalDev;
				DumpException("[DorleTia Logon_1] Call JCDAO.CalibratorDeviceInfo.");
				try{
					// The CalibratorDevice object read here supplies the serial, board versions,
					// model and temperature limits below. Only the calibration date and the
					// firmware version come from the manager itself.
					CalDev = m_DorleTiaClient.CalibratorManager.CalibratorDevice;
				}catch (Exception ex)
				{
					DumpException("[Dorletia Logon_1] get JCDAO.CalibratorDeviceInfo. Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
					return ;
				}
				// A connection that has been closed, after a reply timed out, gives no device info.
				if (CalDev == null)
					return ;
				DumpException("[DorleTia Logon_1] Call JCEngine.ICalibratorManager.");
				ICalibratorManager CMan;
				try{
					// Reads the same CalibratorManager property that supplied CalDev. It is kept
					// as CMan for the CalibrationDate and CurrentFirmware reads below.
					CMan = m_DorleTiaClient.CalibratorManager;
				}catch (Exception ex)
				{
					DumpException("[Dorletia Logon_1] get JCEngine.ICalibratorManager. Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
					return ;
				}
				// The serial is copied before the date read, so it stays in info even when a later
				// step fails and returns.
				info.DeviceSerial = CalDev.Serial;
				DumpException("[DorleTia Logon_1] Call CMan.CalibrationDate.Date.");
				try{
					info.Calibrated = CMan.CalibrationDate.Date.ToString("yyyy-MM-dd");
				}catch (Exception ex)
				{
					DumpException("[Dorletia Logon_1] Calib Date Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
					return ;
				}
				try{
					// Packs both versions into one int as software version times 10000 plus
					// hardware version; software 12 and hardware 3 give 120003. A hardware value
					// of 10000 or more would run into the software digits.
					info.CBVersion = CalDev.CBHWVersion + CalDev.CBSWVersion*10000;
				}catch (Exception ex)
				{
					DumpException("[Dorletia Logon_1] ControlBoardVersion Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
					return ;
				}
				/* The protocol version is the last part of the firmware version string (after the last '.'-sign) */
				try{
					string FullVers = CMan.CurrentFirmware.Version;
					// For "1.0.542" the last dot is at index 3, so the substring is "542" and
					// ProtocolVersion becomes 542. A version without a dot gives LastIndexOf -1,
					// and the whole string is parsed. A non-numeric tail makes Convert.ToInt32
					// throw, which shows the upgrade message and returns with InfoValid false.
					int PosI = FullVers.LastIndexOf(".");
					string SubS = FullVers.Substring(PosI+1);
					info.ProtocolVersion = Convert.ToInt32(SubS);
				}catch (Exception ex)
				{
					DumpException("[Dorletia Logon_1] FirmwareVers Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : "")); 
					// The box is modal, so the host call blocks until the user dismisses it. Any
					// exception in this block leads here, not only one caused by an old firmware.
					MessageBox.Show("Firmware version on RTC is less than 1.0.542. Please upgrade to the latest release");
					return ;
				}
				DumpException("[DorleTia Logon_1] move data to info struct and exit");
				info.DeviceType = CalDev.ModelId; 
				// Limits are always copied in Celsius, whatever TemperatureUnit the device is set
				// to.
				info.FactoryMinTemp = CalDev.FactoryMinMaxSetTemperature.MinTemperature.Celsius; 
				info.FactoryMaxTemp = CalDev.FactoryMinMaxSetTemperature.MaxTemperature.Celsius; 
				info.UserSetMinTemp = CalDev.MinMaxSetTemperature.MinTemperature.Celsius; 
				info.UserSetMaxTemp = CalDev.MinMaxSetTemperature.MaxTemperature.Celsius; 
				info.HasFPSC = CalDev.HasFPSC; 
				info.HasSilentMode = CalDev.HasSilentMode; 
				// Only model ids 4001 to 5399 are accepted, because both bounds are exclusive. A
				// model of 4000 or 5400 gives InfoValid false even though every field above was
				// filled.
				if (info.DeviceType>4000 && info.DeviceType<5400)
				{
					info.InfoValid = true;
				}
				else
				{
					info.InfoValid = false;
				}
				// Ends the single pass of the loop after a complete read.
				break;
			} while(true);
		}
		/// <summary>
		/// Fills the main, RIB and SIB calibration dates without any time-zone shift. A failing
		/// main date is replaced by 2000-01-01 00:00. A failure in the second try keeps any RIB
		/// fields already copied and leaves the SIB date as the caller passed it. The
		/// CalibratorManager read sits outside both try blocks, so a failure there reaches the
		/// caller; otherwise the result is true.
		/// </summary>
		public bool GetCalibrationDates_10(ref TAllCaldates CalDates)
		{
			DateTime dCalibrationDat;
			ICalibratorManager CMan = m_DorleTiaClient.CalibratorManager;
			try{
				dCalibrationDat = CMan.CalibrationDate.Date;
				CalDates.Caldate.year = dCalibrationDat.Year;
				CalDates.Caldate.month = (byte) dCalibrationDat.Month;
				CalDates.Caldate.day = (byte) dCalibrationDat.Day; 
				CalDates.Caldate.Hour = (byte) dCalibrationDat.Hour;
				CalDates.Caldate.Minute = (byte) dCalibrationDat.Minute;
			}catch
			{
				CalDates.Caldate.year = 2000;
				CalDates.Caldate.month = 1;
				CalDates.Caldate.day = 1; 
				CalDates.Caldate.Hour = 0;
				CalDates.Caldate.Minute = 0;
			}
			try{
				dCalibrationDat = CMan.RIBCalibrationDate.Date;
				CalDates.Ribdate.year = dCalibrationDat.Year;
				CalDates.Ribdate.month = (byte) dCalibrationDat.Month;
				CalDates.Ribdate.day = (byte) dCalibrationDat.Day;
				CalDates.Ribdate.Hour = (byte) dCalibrationDat.Hour;
				CalDates.Ribdate.Minute = (byte) dCalibrationDat.Minute;
				dCalibrationDat = CMan.SIBCalibrationDate.Date;
				CalDates.Sibdate.year = dCalibrationDat.Year;
				CalDates.Sibdate.month = (byte) dCalibrationDat.Month;
				CalDates.Sibdate.day = (byte) dCalibrationDat.Day;
				CalDates.Sibdate.Hour = (byte) dCalibrationDat.Hour;
				CalDates.Sibdate.Minute = (byte) dCalibrationDat.Minute;
			}catch
			{
			}
			return true;
		}
		/// <summary>
		/// With Change false the method only reads the mode. With Change true, NewMode 0 logs off
		/// if a session exists. Any other NewMode logs on only when the calibrator state is Idle; a
		/// non-idle state logs a line and returns -1 without changing anything. The result is the
		/// AccessManager Mode cast to int, or -1 after an exception.
		/// </summary>
		public int Remote_2(bool Change, int NewMode)
		{
			int Ret = -1;
			try{
				if (Change)
				{
					if (NewMode==0)
					{
						if (m_DorleTiaClient.AccessManager.IsLoggedOn)
						{
							m_DorleTiaClient.AccessManager.LogOff();	
						}
					}
					else
					{
						CalibratorStateType StateInfo;
						StateInfo = m_DorleTiaClient.CalibratorManager.CalibratorMode.CalibratorState;
						if (StateInfo == CalibratorStateType.Idle )
						{
							if (!m_DorleTiaClient.AccessManager.IsLoggedOn)
							{
								m_DorleTiaClient.AccessManager.LogOn();	
							}
						}
						else
						{
							DumpException("[Dorletia Remote_2]Not idle Exception raised: ");
							return -1;
						}
					}
				}
				// The mode is read after any change, so the host gets the mode the device now
				// reports rather than the one it requested.
				Ret = (int) m_DorleTiaClient.AccessManager.Mode;
			}catch (Exception ex)
			{
				DumpException("[Dorletia Remote_2] Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
			}
			return Ret;
		}
		public TXREFReadings ReadXRefValues_300()
		{
			// XINFO is a struct assigned in full on both paths, as C# requires before it is
			// returned. A NaN reading is mapped to -99999 field by field, so one bad channel does
			// not hide the others.
			TXREFReadings XINFO;
			LogicalSensorsInfo Log;
			try{
				Log = m_DorleTiaClient.SensorManager.LiveSensors;
				Temperature TempU;
				TempU = Log.TRUEData.Input.TemperatureValue;
				XINFO.SFT_Temp = TempU.Celsius;
				XINFO.SFT_Ohm = Log.TRUEData.Input.InputValue;
				// XDiff is taken in Kelvin here, while ReadInput_3 reports the same channel in
				// Celsius.
				XINFO.XDiffValue = Log.XDIFFData.Input.TemperatureValue.Kelvin;
				if (Double.IsNaN(XINFO.SFT_Temp))
				{
					XINFO.SFT_Temp = -99999;
				}
				if (Double.IsNaN(XINFO.SFT_Ohm))
				{
					XINFO.SFT_Ohm = -99999;
				}
				if (Double.IsNaN(XINFO.XDiffValue))
				{
					XINFO.XDiffValue = -99999;
				}
			}catch(System.Exception)
			{
				XINFO.SFT_Temp = -99999;
				XINFO.SFT_Ohm = -99999;
				XINFO.XDiffValue = -99999;
			}
			return XINFO;
		}
		public TReadings ReadInput_3()
		{
			// Reads the sensor, true, read and difference channels from one LiveSensors snapshot,
			// and the set point from a separate SETTemperature read. Any exception replaces every
			// value with -99999 and reports the switch as closed.
			TReadings Read;
			LogicalSensorsInfo Log;
			Temperature TempU;
			Temperature SetT;
			try{
				Log = m_DorleTiaClient.SensorManager.LiveSensors;
				TempU = Log.SENSORData.Input.TemperatureValue;
				Read.SutValue = TempU.Celsius;
				Read.SutInpuValue = Log.SENSORData.Input.InputValue;
				TempU = Log.TRUEData.Input.TemperatureValue;
				Read.XRefValue = TempU.Celsius;
				TempU = Log.READData.Input.TemperatureValue;
				Read.IRefValue = TempU.Celsius;
				Read.XDiffValue = Log.XDIFFData.Input.TemperatureValue.Celsius;
				Read.SwState = Log.SwitchData.IsClosed;
				SetT = m_DorleTiaClient.SensorManager.SETTemperature;
				Read.SetValue = SetT.Celsius;
			}catch(System.Exception)
			{
				Read.SetValue = -99999;
				Read.SutValue = -99999;
				Read.SutInpuValue = -99999;
				Read.IRefValue = -99999;
				Read.XRefValue = -99999;
				Read.XDiffValue = -99999;
				// SwState true stands for closed, because the normal path copies IsClosed.
				Read.SwState = true;
			}
			return Read;
		}
		public double GetSetTemperature()
		{
			Temperature SetT;
			try{
				// Returns the set point in Celsius regardless of the device unit, or -99999 on any
				// exception.
				SetT =  m_DorleTiaClient.SensorManager.SETTemperature;
				return SetT.Celsius;
			}catch(System.Exception)
			{
				return -99999;
			}
		}
		public double SetSetTemperature_4(double NewSet)
		{
			double SetValue;
			try{
				// The value is written and then read back, so the return is what the device holds
				// after the write rather than NewSet itself. The value -99999 signals an
				// exception.
				m_DorleTiaClient.SensorManager.SETTemperature = Temperature.FromCelsius(NewSet);
				SetValue = m_DorleTiaClient.SensorManager.SETTemperature.Celsius;
			}catch(System.Exception)
			{
				SetValue = -99999;
			}
			return SetValue;
		}
		public TCalCoef ReadCalibCoef(byte CoefType)
		{
			// All fields are zeroed first so the struct is definitely assigned. CoefType is only
			// echoed into CoefSelect, and the IREF, TC1 and TC2 sets are read whatever its value.
			// There is no try block, so a device error reaches the caller. The TC1 values are
			// logged with a timestamp.
			TCalCoef Coef;
			Coef.CoefR0 = 0;
			Coef.CoefA = 0;
			Coef.CoefB = 0;
			Coef.CoefC = 0;
			Coef.CoefSelect = CoefType;
			PortCbIREFInfo IREF1 = m_DorleTiaClient.SensorManager.CbIREFPort;
			Coef.CoefR0 = IREF1.Coefficients.R0;
			Coef.CoefA = IREF1.Coefficients.A;
			Coef.CoefB = IREF1.Coefficients.B;
			Coef.CoefC = IREF1.Coefficients.C;
			PortCbTC1Info TC1 = m_DorleTiaClient.SensorManager.CbTC1Port;
			Coef.TC1A = TC1.Coefficients.A;
			Coef.TC1B = TC1.Coefficients.B;
			Coef.TC1C = TC1.Coefficients.C;
			PortCbTC2Info TC2 = m_DorleTiaClient.SensorManager.CbTC2Port;
			Coef.TC2A = TC2.Coefficients.A;
			Coef.TC2B = TC2.Coefficients.B;
			Coef.TC2C = TC2.Coefficients.C;
			DumpException( System.DateTime.Now + " [ReadCalibCoef] Values TC1A=" + Coef.TC1A.ToString() +" TC1B=" + Coef.TC1B.ToString() + " TC1C=" + Coef.TC1C.ToString());
			return Coef;
		}
		public bool WriteCalibCoef(TCalCoef Coef)
		{
			// Logs the TC1 values passed in, whichever set CoefSelect picks, so the dump shows
			// what the host asked to store.
			DumpException( System.DateTime.Now + " [WriteCalibCoef] Values TC1A=" + Coef.TC1A.ToString() +" TC1B=" + Coef.TC1B.ToString() + " TC1C=" + Coef.TC1C.ToString());
			try{
				// CoefSelect picks the set to write: 0 IREF (R0, A, B, C), 1 TC1, 2 TC2. Each port
				// is read, patched and written back whole. An exception is logged and reported as
				// false.
				switch (Coef.CoefSelect) 
				{
					case 0:
						// A local declared in one switch section is in scope for the whole switch,
						// which is why each case uses a different variable name.
						PortCbIREFInfo IREF1 = m_DorleTiaClient.SensorManager.CbIREFPort;
						IREF1.Coefficients.R0 = Coef.CoefR0;
						IREF1.Coefficients.A = Coef.CoefA;
						IREF1.Coefficients.B = Coef.CoefB;
						IREF1.Coefficients.C = Coef.CoefC;
						m_DorleTiaClient.SensorManager.CbIREFPort = IREF1;
						break;
					case 1:
						PortCbTC1Info TC1 = m_DorleTiaClient.SensorManager.CbTC1Port;
						TC1.Coefficients.A = Coef.TC1A;
						TC1.Coefficients.B = Coef.TC1B;
						TC1.Coefficients.C = Coef.TC1C;
						m_DorleTiaClient.SensorManager.CbTC1Port = TC1;
						break;
					case 2:
						PortCbTC2Info TC2 = m_DorleTiaClient.SensorManager.CbTC2Port;
						TC2.Coefficients.A = Coef.TC2A;
						TC2.Coefficients.B = Coef.TC2B;
						TC2.Coefficients.C = Coef.TC2C;
						m_DorleTiaClient.SensorManager.CbTC2Port = TC2;
						break;
					default:
						DumpException("bad coefSelect parameter 0,1,2 Parm=" + Coef.CoefSelect);
						return false;
				}
			}catch (Exception ex)
			{
				DumpException("[WriteCalibCoef] Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
				return false;
			}
			return true;
		}
		public TPidParms ReadPidParms(byte PidType)
		{
			// The selector picks a loop: 0 Primary, 1 Slave1, 2 Slave2, 3 FPSC, 4 SFT, 5 SFD. Any
			// other value fills every parameter with -99999 and keeps the selector. Each field
			// reads PIDLoopParameters again, and an exception reaches the caller.
			TPidParms Parms;
			Parms.PIDSelect = PidType;
			switch (PidType) 
			{
				case 0:
					Parms.AL = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Primary.AL;
					Parms.TI = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Primary.TI;
					Parms.TD = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Primary.TD;
					Parms.K = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Primary.K;
					Parms.RS = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Primary.RS;
					Parms.PA = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Primary.PA;
					Parms.PB = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Primary.PB;
					Parms.PC = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Primary.PC;
					break;
				case 1:
					Parms.AL = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave1.AL;
					Parms.TI = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave1.TI;
					Parms.TD = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave1.TD;
					Parms.K = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave1.K;
					Parms.RS = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave1.RS;
					Parms.PA = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave1.PA;
					Parms.PB = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave1.PB;
					Parms.PC = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave1.PC;
					break;
				case 2:
					Parms.AL = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave2.AL;
					Parms.TI = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave2.TI;
					Parms.TD = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave2.TD;
					Parms.K = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave2.K;
					Parms.RS = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave2.RS;
					Parms.PA = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave2.PA;
					Parms.PB = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave2.PB;
					Parms.PC = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.Slave2.PC;
					break;
				case 3:
					Parms.AL = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.FPSC.AL;
					Parms.TI = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.FPSC.TI;
					Parms.TD = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.FPSC.TD;
					Parms.K = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.FPSC.K;
					Parms.RS = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.FPSC.RS;
					Parms.PA = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.FPSC.PA;
					Parms.PB = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.FPSC.PB;
					Parms.PC = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.FPSC.PC;
					break;
				case 4:
					Parms.AL = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFT.AL;
					Parms.TI = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFT.TI;
					Parms.TD = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFT.TD;
					Parms.K = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFT.K;
					Parms.RS = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFT.RS;
					Parms.PA = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFT.PA;
					Parms.PB = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFT.PB;
					Parms.PC = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFT.PC;
					break;
				case 5:
					Parms.AL = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFD.AL;
					Parms.TI = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFD.TI;
					Parms.TD = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFD.TD;
					Parms.K = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFD.K;
					Parms.RS = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFD.RS;
					Parms.PA = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFD.PA;
					Parms.PB = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFD.PB;
					Parms.PC = m_DorleTiaClient.CalibratorManager.PIDLoopParameters.SFD.PC;
					break;
				default:
					Parms.AL = -99999;
					Parms.TI = -99999;
					Parms.TD = -99999;
					Parms.K = -99999;
					Parms.RS = -99999;
					Parms.PA = -99999;
					Parms.PB = -99999;
					Parms.PC = -99999;
					break;
			}
			return Parms;
		}
		public bool WritePidPars(TPidParms Parms)
		{
			// The whole PID collection is read once, one loop in it is patched, and the collection
			// is assigned back. The other five loops are therefore written with the values just
			// read. An unknown selector returns false before anything is written.
			PIDCollectionInfo PidP = m_DorleTiaClient.CalibratorManager.PIDLoopParameters;
			switch (Parms.PIDSelect) 
			{
				case 0:
					PidP.Primary.AL = Parms.AL;
					PidP.Primary.TI = Parms.TI;
					PidP.Primary.TD = Parms.TD;
					PidP.Primary.K = Parms.K;
					PidP.Primary.RS = Parms.RS;
					PidP.Primary.PA = Parms.PA;
					PidP.Primary.PB = Parms.PB;
					PidP.Primary.PC = Parms.PC;
					m_DorleTiaClient.CalibratorManager.PIDLoopParameters = PidP;
					break;
				case 1:
					PidP.Slave1.AL = Parms.AL;
					PidP.Slave1.TI = Parms.TI;
					PidP.Slave1.TD = Parms.TD;
					PidP.Slave1.K = Parms.K;
					PidP.Slave1.RS = Parms.RS;
					PidP.Slave1.PA = Parms.PA;
					PidP.Slave1.PB = Parms.PB;
					PidP.Slave1.PC = Parms.PC;
					m_DorleTiaClient.CalibratorManager.PIDLoopParameters = PidP;
					break;
				case 2:
					PidP.Slave2.AL = Parms.AL;
					PidP.Slave2.TI = Parms.TI;
					PidP.Slave2.TD = Parms.TD;
					PidP.Slave2.K = Parms.K;
					PidP.Slave2.RS = Parms.RS;
					PidP.Slave2.PA = Parms.PA;
					PidP.Slave2.PB = Parms.PB;
					PidP.Slave2.PC = Parms.PC;
					m_DorleTiaClient.CalibratorManager.PIDLoopParameters = PidP;
					break;
				case 3:
					PidP.FPSC.AL = Parms.AL;
					PidP.FPSC.TI = Parms.TI;
					PidP.FPSC.TD = Parms.TD;
					PidP.FPSC.K = Parms.K;
					PidP.FPSC.RS = Parms.RS;
					PidP.FPSC.PA = Parms.PA;
					PidP.FPSC.PB = Parms.PB;
					PidP.FPSC.PC = Parms.PC;
					m_DorleTiaClient.CalibratorManager.PIDLoopParameters = PidP;
					break;
				case 4:
					PidP.SFT.AL = Parms.AL;
					PidP.SFT.TI = Parms.TI;
					PidP.SFT.TD = Parms.TD;
					PidP.SFT.K = Parms.K;
					PidP.SFT.RS = Parms.RS;
					PidP.SFT.PA = Parms.PA;
					PidP.SFT.PB = Parms.PB;
					PidP.SFT.PC = Parms.PC;
					m_DorleTiaClient.CalibratorManager.PIDLoopParameters = PidP;
					break;
				case 5:
					PidP.SFD.AL = Parms.AL;
					PidP.SFD.TI = Parms.TI;
					PidP.SFD.TD = Parms.TD;
					PidP.SFD.K = Parms.K;
					PidP.SFD.RS = Parms.RS;
					PidP.SFD.PA = Parms.PA;
					PidP.SFD.PB = Parms.PB;
					PidP.SFD.PC = Parms.PC;
					m_DorleTiaClient.CalibratorManager.PIDLoopParameters = PidP;
					break;
				default:
					return false;
			}
			return true;
		}
		public string WriteSerialNo_9(string Sn)
		{
			// Writes the serial and then reads it back from a fresh CalibratorDevice, so the host
			// gets the value the device reports rather than Sn.
			m_DorleTiaClient.CalibratorManager.SerialNumber = Sn;
			CalibratorDeviceInfo Dinfo;
			Dinfo = m_DorleTiaClient.CalibratorManager.CalibratorDevice;
			return Dinfo.Serial;
		}
		public bool ReadClockDate_38(ref TCalDate SystemDate)
		{
			DateTime CalibratorTime;
			DateTime ltTime;
			// The device clock is converted to local time for the host, the reverse of
			// WriteClockDate_39. If CalibratorClock already has Kind Local, ToLocalTime leaves it
			// unchanged.
			CalibratorTime = m_DorleTiaClient.CalibratorManager.CalibratorClock;
			ltTime = CalibratorTime.ToLocalTime();
			SystemDate.year = ltTime.Year;
			SystemDate.month = (byte)ltTime.Month;
			SystemDate.day = (byte) ltTime.Day;
			SystemDate.Hour = (byte)ltTime.Hour;
			SystemDate.Minute = (byte)ltTime.Minute;
			return true;
		}
		public bool WriteClockDate_39(TCalDate SetDate)
		{
			// The host supplies local time. The new DateTime has Kind Unspecified, which
			// ToUniversalTime treats as local, so at UTC+1 an entered 12:00 is stored as 11:00.
			// Seconds are zero, and an invalid date throws to the caller.
			DateTime ltTime = new DateTime(SetDate.year,SetDate.month,SetDate.day,SetDate.Hour,SetDate.Minute,0);
			ltTime = ltTime.ToUniversalTime();
			m_DorleTiaClient.CalibratorManager.CalibratorClock = ltTime;
			return true;
		}
		public bool WriteCalibrationDate_12(TCalDate CalDate)
		{
			ICalibratorManager CMan = m_DorleTiaClient.CalibratorManager;
			// Unlike the clock, calibration dates are stored without any time-zone shift. DateType
			// 0 is the main date, 1 the RIB date and 2 the SIB date; any other value returns
			// false. The DateTime is built first, so an invalid date throws even for an unknown
			// type.
			DateTime DTime = new DateTime(CalDate.year,CalDate.month,CalDate.day,CalDate.Hour,CalDate.Minute,0);
			switch (CalDate.DateType) 
			{
				case 0:
					CMan.CalibrationDate = DTime;
					break;
				case 1:
					CMan.RIBCalibrationDate = DTime;
					break;
				case 2:
					CMan.SIBCalibrationDate = DTime;
					break;
				default:
					return false;
			}
			return true;
		}
		public TUnitResolution ReadTempUnitRes_13()
		{
			TUnitResolution Units;
			// The unit code comes from the calibrator manager and the four decimal counts from the
			// sensor manager. DutDecimals holds the sensor channel's count.
			Units.TempUnit = TempUnitFromXTC(m_DorleTiaClient.CalibratorManager.TemperatureUnit);
			Units.SetDecimals = m_DorleTiaClient.SensorManager.NumberOfSetDecimals;
			Units.ReadDecimals = m_DorleTiaClient.SensorManager.NumberOfReadDecimals;
			Units.TrueDecimals = m_DorleTiaClient.SensorManager.NumberOfTrueDecimals;
			Units.DutDecimals = m_DorleTiaClient.SensorManager.NumberOfSensorDecimals;
			return Units;
		}
		public bool SetTempUnit_14(int TempUnit)
		{
			// Unknown codes become Celsius through TempUnitToXTC. The method returns true unless
			// the write throws.
			TemperatureUnitType Tunit = TempUnitToXTC(TempUnit);
			m_DorleTiaClient.CalibratorManager.TemperatureUnit = Tunit;
			return true;
		}
		public bool WriteResolutions_15(TUnitResolution Res)
		{
			// The four counts are written one at a time in this order. If one write throws, the
			// earlier ones stay written and the exception reaches the caller.
			m_DorleTiaClient.SensorManager.NumberOfSetDecimals = Res.SetDecimals;
			m_DorleTiaClient.SensorManager.NumberOfReadDecimals = Res.ReadDecimals;
			m_DorleTiaClient.SensorManager.NumberOfTrueDecimals = Res.TrueDecimals;
			m_DorleTiaClient.SensorManager.NumberOfSensorDecimals = Res.DutDecimals;
			return true;
		}
		public bool ReadMinMaxTemp_17(ref TMinMaxTemperatures MinMax)
		{
			// Reads only the user limits, in Celsius; FactoryDefaults reads the factory limits.
			MinMaxTemperatureInfo MinMaxY = m_DorleTiaClient.SensorManager.UserMinMaxSetTemperature;
			MinMax.User_MinTemp = MinMaxY.MinTemperature.Celsius;
			MinMax.User_MaxTemp = MinMaxY.MaxTemperature.Celsius;
			return true;
		}
		public bool WriteMinMaxTemp_18(TMinMaxTemperatures MinMax)
		{
			// The info object is read first so that only Min and Max change before it is assigned
			// back.
			MinMaxTemperatureInfo MinMaxY = m_DorleTiaClient.SensorManager.UserMinMaxSetTemperature;
			MinMaxY.MinTemperature = Temperature.FromCelsius(MinMax.User_MinTemp);
			MinMaxY.MaxTemperature = Temperature.FromCelsius(MinMax.User_MaxTemp);
			m_DorleTiaClient.SensorManager.UserMinMaxSetTemperature = MinMaxY;
			return true;
		}
		public double ReadSlopeRate_19()
		{
			// The rate is read as a TemperatureSpan and returned as its size in Celsius.
			TemperatureSpan SlopInfo = m_DorleTiaClient.CalibratorManager.SlopeRate;
			return SlopInfo.Celsius;
		}
		public bool WriteSlopeRate_20(double NewSlope)
		{
			TemperatureSpan SlopInfo = TemperatureSpan.FromCelsius(NewSlope);
			m_DorleTiaClient.CalibratorManager.SlopeRate = SlopInfo;
			return true;
		}
		public bool ReadStabiliy_21(ref TStability StabDef)
		{
			// Each time is divided by 60 for the host. The cast applies before the division, so
			// this is integer division: 300 gives 5, and 359 also gives 5.
			StabilitySetupInfo StabInfo;
			StabInfo = m_DorleTiaClient.SensorManager.StabilitySetup;
			StabDef.Dut_Active = StabInfo.SENSORStabilityEnabled;
			StabDef.DUT_Tol = StabInfo.SENSORStabilityTolerance.Celsius;
			StabDef.DUT_Time = ((int) StabInfo.SENSORStabilityTime/60);
			StabDef.IRef_Time = ((int) StabInfo.IREFStabilityTime/60);
			StabDef.IRef_Tol = StabInfo.IREFStabilityTolerance.Celsius;
			StabDef.IRef_ExtTime = ((int) StabInfo.IREFExtendedStabilityTime/60);
			StabDef.XRef_Time = ((int) StabInfo.XREFStabilityTime/60);
			StabDef.XRef_Tol = StabInfo.XREFStabilityTolerance.Celsius;
			return true;
		}
		public bool WriteStability_22(TStability StabDef)
		{
			StabilitySetupInfo StabInfo = m_DorleTiaClient.SensorManager.StabilitySetup;
			// Times from the host are multiplied by 60, so 5 becomes 300. A value read through
			// ReadStabiliy_21 and written back loses any part below a multiple of 60.
			StabInfo.SENSORStabilityTime = StabDef.DUT_Time*60;
			StabInfo.SENSORStabilityTolerance = TemperatureSpan.FromCelsius(StabDef.DUT_Tol);
			StabInfo.SENSORStabilityEnabled = StabDef.Dut_Active;
			StabInfo.XREFStabilityTime = StabDef.XRef_Time*60;
			StabInfo.XREFStabilityTolerance = TemperatureSpan.FromCelsius(StabDef.XRef_Tol);
			StabInfo.IREFStabilityTime = StabDef.IRef_Time*60;
			StabInfo.IREFStabilityTolerance = TemperatureSpan.FromCelsius(StabDef.IRef_Tol);
			StabInfo.IREFExtendedStabilityTime = StabDef.IRef_ExtTime*60;
			m_DorleTiaClient.SensorManager.StabilitySetup = StabInfo;
			return true;
		}
		public bool FactoryDefaults(ref TMinMaxTemperatures MinMax)
		{
			// Copies the factory min and max into the user fields of MinMax without writing
			// anything to the device. Storing them as user limits needs a separate
			// WriteMinMaxTemp_18 call.
			MinMaxTemperatureInfo MinMaxY = m_DorleTiaClient.CalibratorManager.CalibratorDevice.FactoryMinMaxSetTemperature;
			MinMax.User_MinTemp = MinMaxY.MinTemperature.Celsius;
			MinMax.User_MaxTemp = MinMaxY.MaxTemperature.Celsius;
			return true;
		}
		public TRegulatorStatus ReadRegulators_30(byte RegVarType)
		{
			TRegulatorStatus RegS;
			RegS.RegSelect = RegVarType;
			// The snapshot is used by selector 0 (READ). Selectors 1 TC1, 2 TC2, 3 FPCS, 4 SFT and
			// 5 SFD read RegulatorRawData again for each field. Any other selector zeroes every
			// value and keeps the selector in RegSelect. The snapshot is read even then, so a
			// device error throws before the switch.
			RegulatorRawDataInfo RawData = m_DorleTiaClient.SensorManager.RegulatorRawData;
			switch (RegVarType) 
			{
				case 0:
					RegS.RegVar_Set = RawData.READ.SetTemperature;
					RegS.RegVar_Read = RawData.READ.ReadTemperature;
					RegS.RegVar_U1 = RawData.READ.U1;
					RegS.RegVar_U2 = RawData.READ.U2;
					RegS.RegVar_I1 = RawData.READ.I1;
					RegS.RegVar_I2 = RawData.READ.I2;
					RegS.RegVar_Error = RawData.READ.Error;
					RegS.RegVar_OutPerc = RawData.READ.Output;
					break;
				case 1:
					RegS.RegVar_Set = m_DorleTiaClient.SensorManager.RegulatorRawData.TC1.SetTemperature;
					RegS.RegVar_Read = m_DorleTiaClient.SensorManager.RegulatorRawData.TC1.ReadTemperature;
					RegS.RegVar_U1 = m_DorleTiaClient.SensorManager.RegulatorRawData.TC1.U1;
					RegS.RegVar_U2 = m_DorleTiaClient.SensorManager.RegulatorRawData.TC1.U2;
					RegS.RegVar_I1 = m_DorleTiaClient.SensorManager.RegulatorRawData.TC1.I1;
					RegS.RegVar_I2 = m_DorleTiaClient.SensorManager.RegulatorRawData.TC1.I2;
					RegS.RegVar_Error = m_DorleTiaClient.SensorManager.RegulatorRawData.TC1.Error;
					RegS.RegVar_OutPerc = m_DorleTiaClient.SensorManager.RegulatorRawData.TC1.Output;
					break;
				case 2:
					RegS.RegVar_Set = m_DorleTiaClient.SensorManager.RegulatorRawData.TC2.SetTemperature;
					RegS.RegVar_Read = m_DorleTiaClient.SensorManager.RegulatorRawData.TC2.ReadTemperature;
					RegS.RegVar_U1 = m_DorleTiaClient.SensorManager.RegulatorRawData.TC2.U1;
					RegS.RegVar_U2 = m_DorleTiaClient.SensorManager.RegulatorRawData.TC2.U2;
					RegS.RegVar_I1 = m_DorleTiaClient.SensorManager.RegulatorRawData.TC2.I1;
					RegS.RegVar_I2 = m_DorleTiaClient.SensorManager.RegulatorRawData.TC2.I2;
					RegS.RegVar_Error = m_DorleTiaClient.SensorManager.RegulatorRawData.TC2.Error;
					RegS.RegVar_OutPerc = m_DorleTiaClient.SensorManager.RegulatorRawData.TC2.Output;
					break;
				case 3:
					RegS.RegVar_Set = m_DorleTiaClient.SensorManager.RegulatorRawData.FPCS.SetTemperature;
					RegS.RegVar_Read = m_DorleTiaClient.SensorManager.RegulatorRawData.FPCS.ReadTemperature;
					RegS.RegVar_U1 = m_DorleTiaClient.SensorManager.RegulatorRawData.FPCS.U1;
					RegS.RegVar_U2 = m_DorleTiaClient.SensorManager.RegulatorRawData.FPCS.U2;
					RegS.RegVar_I1 = m_DorleTiaClient.SensorManager.RegulatorRawData.FPCS.I1;
					RegS.RegVar_I2 = m_DorleTiaClient.SensorManager.RegulatorRawData.FPCS.I2;
					RegS.RegVar_Error = m_DorleTiaClient.SensorManager.RegulatorRawData.FPCS.Error;
					RegS.RegVar_OutPerc = m_DorleTiaClient.SensorManager.RegulatorRawData.FPCS.Output;
					break;
				case 4:
					RegS.RegVar_Set = m_DorleTiaClient.SensorManager.RegulatorRawData.SFT.SetTemperature;
					RegS.RegVar_Read = m_DorleTiaClient.SensorManager.RegulatorRawData.SFT.ReadTemperature;
					RegS.RegVar_U1 = m_DorleTiaClient.SensorManager.RegulatorRawData.SFT.U1;
					RegS.RegVar_U2 = m_DorleTiaClient.SensorManager.RegulatorRawData.SFT.U2;
					RegS.RegVar_I1 = m_DorleTiaClient.SensorManager.RegulatorRawData.SFT.I1;
					RegS.RegVar_I2 = m_DorleTiaClient.SensorManager.RegulatorRawData.SFT.I2;
					RegS.RegVar_Error = m_DorleTiaClient.SensorManager.RegulatorRawData.SFT.Error;
					RegS.RegVar_OutPerc = m_DorleTiaClient.SensorManager.RegulatorRawData.SFT.Output;
					break;
				case 5:
					RegS.RegVar_Set = m_DorleTiaClient.SensorManager.RegulatorRawData.SFD.SetTemperature;
					RegS.RegVar_Read = m_DorleTiaClient.SensorManager.RegulatorRawData.SFD.ReadTemperature;
					RegS.RegVar_U1 = m_DorleTiaClient.SensorManager.RegulatorRawData.SFD.U1;
					RegS.RegVar_U2 = m_DorleTiaClient.SensorManager.RegulatorRawData.SFD.U2;
					RegS.RegVar_I1 = m_DorleTiaClient.SensorManager.RegulatorRawData.SFD.I1;
					RegS.RegVar_I2 = m_DorleTiaClient.SensorManager.RegulatorRawData.SFD.I2;
					RegS.RegVar_Error = m_DorleTiaClient.SensorManager.RegulatorRawData.SFD.Error;
					RegS.RegVar_OutPerc = m_DorleTiaClient.SensorManager.RegulatorRawData.SFD.Output;
					break;
				default:
					RegS.RegVar_Set = 0;
					RegS.RegVar_Read = 0;
					RegS.RegVar_U1 = 0;
					RegS.RegVar_U2 = 0;
					RegS.RegVar_I1 = 0;
					RegS.RegVar_I2 = 0;
					RegS.RegVar_Error = 0;
					RegS.RegVar_OutPerc = 0;
					break;
			}
			return RegS;
		}
		public bool ReadPIDDebugParms_31(ref TPIDDebugParms PidDebugParms)
		{
			RegulatorRawDataInfo Rawdata;
			// For each of the four regulators only set, read and output are copied. Voltages,
			// currents and error are zeroed, and every RegSelect is 0, including those of TC1, TC2
			// and FPSC.
			Rawdata = m_DorleTiaClient.SensorManager.RegulatorRawData;
			PidDebugParms.Prim.RegSelect = 0;
			PidDebugParms.Prim.RegVar_Set = Rawdata.READ.SetTemperature;
			PidDebugParms.Prim.RegVar_Read = Rawdata.READ.ReadTemperature;
			PidDebugParms.Prim.RegVar_U1 = 0;
			PidDebugParms.Prim.RegVar_U2 = 0;
			PidDebugParms.Prim.RegVar_I1 = 0;
			PidDebugParms.Prim.RegVar_I2 = 0;
			PidDebugParms.Prim.RegVar_Error = 0;
			PidDebugParms.Prim.RegVar_OutPerc = Rawdata.READ.Output;
			PidDebugParms.TC1.RegSelect = 0;
			PidDebugParms.TC1.RegVar_Set = m_DorleTiaClient.SensorManager.RegulatorRawData.TC1.SetTemperature;
			PidDebugParms.TC1.RegVar_Read = m_DorleTiaClient.SensorManager.RegulatorRawData.TC1.ReadTemperature;
			PidDebugParms.TC1.RegVar_U1 = 0;
			PidDebugParms.TC1.RegVar_U2 = 0;
			PidDebugParms.TC1.RegVar_I1 = 0;
			PidDebugParms.TC1.RegVar_I2 = 0;
			PidDebugParms.TC1.RegVar_Error = 0;
			PidDebugParms.TC1.RegVar_OutPerc = m_DorleTiaClient.SensorManager.RegulatorRawData.TC1.Output;
			PidDebugParms.TC2.RegSelect = 0;
			PidDebugParms.TC2.RegVar_Set = m_DorleTiaClient.SensorManager.RegulatorRawData.TC2.SetTemperature;
			PidDebugParms.TC2.RegVar_Read = m_DorleTiaClient.SensorManager.RegulatorRawData.TC2.ReadTemperature;
			PidDebugParms.TC2.RegVar_U1 = 0;
			PidDebugParms.TC2.RegVar_U2 = 0;
			PidDebugParms.TC2.RegVar_I1 = 0;
			PidDebugParms.TC2.RegVar_I2 = 0;
			PidDebugParms.TC2.RegVar_Error = 0;
			PidDebugParms.TC2.RegVar_OutPerc = m_DorleTiaClient.SensorManager.RegulatorRawData.TC2.Output;
			PidDebugParms.FPSC.RegSelect = 0;
			PidDebugParms.FPSC.RegVar_Set = m_DorleTiaClient.SensorManager.RegulatorRawData.FPCS.SetTemperature;
			PidDebugParms.FPSC.RegVar_Read = m_DorleTiaClient.SensorManager.RegulatorRawData.FPCS.ReadTemperature;
			PidDebugParms.FPSC.RegVar_U1 = 0;
			PidDebugParms.FPSC.RegVar_U2 = 0;
			PidDebugParms.FPSC.RegVar_I1 = 0;
			PidDebugParms.FPSC.RegVar_I2 = 0;
			PidDebugParms.FPSC.RegVar_Error = 0;
			PidDebugParms.FPSC.RegVar_OutPerc = m_DorleTiaClient.SensorManager.RegulatorRawData.FPCS.Output;
			return true;
		}
		public bool GetReadWorkOrder_33(String XmlPath)
		{
			try{
				Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo[] W_orders;
				// The device's work-order array is serialized into XmlPath, overwriting the file,
				// and the method returns true. Any exception, including one from a bad path, is
				// logged and gives false.
				W_orders = m_DorleTiaClient.CalibrationTest.Workorders;
				XmlSerializer serializer = new XmlSerializer(typeof(Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo[]));
				using (TextWriter textWriter = new StreamWriter(XmlPath))
				{
					serializer.Serialize(textWriter, W_orders);
					textWriter.Close();
				}
				return true;
			}catch(Exception ex)
			{
				DumpException("[GetWorkorders_33] Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
				return false;
			}
		}
		public bool AddReadWorkOrder_34(String XmlPath)
		{
			try{
				Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo W_Order;
				XmlSerializer serializer = new XmlSerializer(typeof(Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo));
				// The work order is sent to the device before the file is closed. Any failure,
				// including a missing file, returns false without logging, and closes the stream.
				using (FileStream myFileStream = new FileStream(XmlPath, FileMode.Open))
				{
					W_Order = (Cyrivik.Syrevo.Communication.JCDAO.WorkOrderInfo) serializer.Deserialize(myFileStream);
					m_DorleTiaClient.CalibrationTest.WorkorderAdd(W_Order);
					myFileStream.Close();
				}
				return true;
			}catch(Exception)
			{
				return false;
			}
		}
		public bool DeleteWorkOrder_35(Guid WoId)
		{
			// Returns true whenever WorkorderDelete does not throw; its exceptions reach the
			// caller.
			m_DorleTiaClient.CalibrationTest.WorkorderDelete(WoId);
			return true;
		}
		public bool DeleteWorkOrderResults_36(Guid WoId, int Indx)
		{
			// A negative index deletes all results of the work order; an index of 0 or more
			// deletes the single result at that index.
			if (Indx < 0)
				m_DorleTiaClient.CalibrationTest.DeleteAllWorkorderResults(WoId);
			else
				m_DorleTiaClient.CalibrationTest.WorkorderDeleteResult(WoId, Indx);
			return true;
		}
		public bool ReadTempConversion_50(ref TInputConversion ConvData)
		{
			// The four values are zeroed first. An unknown IUnit therefore leaves zeros and the
			// caller's InputType, and still returns true.
			ConvData.InputMinTemp = 0;
			ConvData.InputMaxTemp = 0;
			ConvData.InputMinInput = 0;
			ConvData.InputMaxInput = 0;
			switch (ConvData.IUnit) 
			{
				case 0:
				case 1:
					// Codes 0 and 1 both select the voltage port, and IUnit is normalized to 0 in
					// the returned struct.
					ConvData.IUnit = 0;
					ConvData.InputMinTemp = m_DorleTiaClient.SensorManager.SibVoltagePort.Conversion.LowTemp.Celsius;
					ConvData.InputMaxTemp = m_DorleTiaClient.SensorManager.SibVoltagePort.Conversion.HighTemp.Celsius;
					ConvData.InputMinInput = m_DorleTiaClient.SensorManager.SibVoltagePort.Conversion.LowInput.Value;
					ConvData.InputMaxInput = m_DorleTiaClient.SensorManager.SibVoltagePort.Conversion.HighInput.Value;
					ConvData.InputType = "V";
					break;
				case 2:
					ConvData.IUnit = 2;
					ConvData.InputMinTemp = m_DorleTiaClient.SensorManager.SibCurrentPort.Conversion.LowTemp.Celsius;
					ConvData.InputMaxTemp = m_DorleTiaClient.SensorManager.SibCurrentPort.Conversion.HighTemp.Celsius;
					// The current port's input limits are multiplied by 1000 to match the "mA"
					// label, so a stored 0.02 is returned as 20. WriteTempConversion_51 divides by
					// 1000 to undo this.
					ConvData.InputMinInput = m_DorleTiaClient.SensorManager.SibCurrentPort.Conversion.LowInput.Value*1000;
					ConvData.InputMaxInput = m_DorleTiaClient.SensorManager.SibCurrentPort.Conversion.HighInput.Value*1000;
					ConvData.InputType = "mA";
					break;
				default:
					return true;
			}
			return true;
		}
		public bool WriteTempConversion_51(TInputConversion ConvData)
		{
			SensorCBStatusInfo CBstatus;
			CBstatus = m_DorleTiaClient.SensorManager.SensorCBStatus;
			switch (ConvData.IUnit) 
			{
				case 0:
				case 1:
					CBstatus.Input.InputType = InputType.DUT_U;
					PortSibVoltageInfo Volt = m_DorleTiaClient.SensorManager.SibVoltagePort;
					// The port is read, its conversion is patched and the whole port is written
					// back. Temperatures are taken as Celsius and the voltage input limits are
					// stored unscaled.
					Volt.Conversion.LowTemp = Temperature.FromCelsius(ConvData.InputMinTemp);
					Volt.Conversion.HighTemp = Temperature.FromCelsius(ConvData.InputMaxTemp);
					Volt.Conversion.LowInput = ConvData.InputMinInput;
					Volt.Conversion.HighInput = ConvData.InputMaxInput;
					m_DorleTiaClient.SensorManager.SibVoltagePort = Volt;
					break;
				case 2:
					CBstatus.Input.InputType = InputType.DUT_I;
					PortSibCurrentInfo Curr = m_DorleTiaClient.SensorManager.SibCurrentPort;
					Curr.Conversion.LowTemp = Temperature.FromCelsius(ConvData.InputMinTemp);
					Curr.Conversion.HighTemp = Temperature.FromCelsius(ConvData.InputMaxTemp);
					// Host mA values are divided by 1000 before they are stored, so 20 becomes
					// 0.02, the reverse of ReadTempConversion_50.
					Curr.Conversion.LowInput = ConvData.InputMinInput/1000;
					Curr.Conversion.HighInput = ConvData.InputMaxInput/1000;
					m_DorleTiaClient.SensorManager.SibCurrentPort = Curr;
					break;
				default:
					return false;
			}
			return true;
		}
		public bool ReadCJ_52(ref TColdJunction CJData)
		{
			// The mode is the device enum cast to int, and the manual value comes from the TC
			// port. The automatic value is the live reading of the cold-junction ambient sensor,
			// so the two values can differ.
			CJData.CJMode = (int) m_DorleTiaClient.SensorManager.SibTCPort.ColdJunction.Mode;
			CJData.CJValueMan = m_DorleTiaClient.SensorManager.SibTCPort.ColdJunction.ManualTemp.Celsius;
			CJData.CJValueAuto = m_DorleTiaClient.SensorManager.SensorCJAmbientStatus.Input.TemperatureValue.Celsius;
			return true;
		}
		public bool WriteCJ_53(TColdJunction CJData)
		{
			// Reads the TC port, replaces its cold-junction mode and manual temperature, and
			// writes the port back. CJMode is cast to the enum with no range check; it is the same
			// int that ReadCJ_52 returns.
			PortSibTCInfo STC = m_DorleTiaClient.SensorManager.SibTCPort;
			ColdJunctionCompensationInfo CJInfo = STC.ColdJunction;
			CJInfo.Mode = (ColdJunctionCompensationInfo.CompensationMode) CJData.CJMode;
			CJInfo.ManualTemp = Temperature.FromCelsius(CJData.CJValueMan);
			STC.ColdJunction = CJInfo;
			m_DorleTiaClient.SensorManager.SibTCPort = STC;
			return true;
		}
		public bool ReadSutConfiguration_54(ref TSutConfig obj)
		{
			// Defaults are set before the try, so an exception or an input type the switch does
			// not list still returns these fields set. InputName keeps the caller's value unless a
			// case or the catch sets it.
			obj.InputTyp = 0;
			obj.ConvrtToTemp = false;
			obj.Wires = 0;
			obj.CJMode = 0;
			obj.CJComp = 0;
			LogicalSensorStatus Sd;
			InputType Sit;
			try{
				Sd = m_DorleTiaClient.SensorManager.LiveSensors.SENSORData;
				Sit = Sd.Input.InputType;
				obj.ConvrtToTemp = Sd.ConvertToTemperature;
				// The host's codes are the InputType values as ints: 1 and 2 are RTD, 5
				// thermocouple, 6 voltage, 7 current, 0 off. Any other type keeps the zeroed
				// defaults and still returns true.
				switch (Sit) 
				{
					case InputType.DUT_TC:
						obj.InputTyp = 5;
						obj.CJMode = (int) m_DorleTiaClient.SensorManager.SibTCPort.ColdJunction.Mode;
						obj.CJComp = m_DorleTiaClient.SensorManager.SibTCPort.ColdJunction.ManualTemp.Celsius;
						obj.InputName = m_DorleTiaClient.SensorManager.SibTCPort.SensorType;
						break;
					case InputType.DUT_RTD_400:
						obj.InputTyp = 1;
						obj.Wires = m_DorleTiaClient.SensorManager.SibRTDPort.Config.Wires;
						obj.InputName = m_DorleTiaClient.SensorManager.SibRTDPort.SensorType;
						break;
					case InputType.DUT_RTD_4000:
						obj.InputTyp = 2;
						obj.Wires = m_DorleTiaClient.SensorManager.SibRTDPort.Config.Wires;
						obj.InputName = m_DorleTiaClient.SensorManager.SibRTDPort.SensorType;
						break;
					case InputType.DUT_I:
						obj.InputTyp = 7;
						obj.InputName = "mA";
						break;
					case InputType.DUT_U:
						obj.InputTyp = 6;
						obj.InputName = "Volt";
						break;
					case InputType.DUMMY:
						obj.InputTyp = 0;
						break;
				}
			}catch(System.Exception)
			{
				obj.InputName = "exception thrown";
				return false;
			}
			return true;
		}
		public bool WriteSutConfiguration_55(TSutConfig obj)
		{
			// St starts as the current SIB port type, so an InputTyp that no case lists writes
			// that same type back. ConvertToTemperature is written before the switch, for every
			// InputTyp.
			SensorType St = m_DorleTiaClient.SensorManager.SibPort;
			m_DorleTiaClient.SensorManager.SensorConvertToTemperature = obj.ConvrtToTemp;
			switch (obj.InputTyp) 
			{
				case 0:
					St = SensorType.None;
					break;
				case 1:
					// Codes 1 and 2 are handled the same way and both end as SensorType.RTD, so
					// the 400 and 4000 variants that ReadSutConfiguration_54 tells apart are
					// stored alike.
					PortSibRTDInfo Rtd = m_DorleTiaClient.SensorManager.SibRTDPort;
					Rtd.SensorType = obj.InputName;
					Rtd.Config.Wires = obj.Wires;
					m_DorleTiaClient.SensorManager.SibRTDPort = Rtd;
					St = SensorType.RTD;
					break;
				case 2:
					PortSibRTDInfo Rtd2 = m_DorleTiaClient.SensorManager.SibRTDPort;
					Rtd2.SensorType = obj.InputName;
					Rtd2.Config.Wires = obj.Wires;
					m_DorleTiaClient.SensorManager.SibRTDPort = Rtd2;
					St = SensorType.RTD;
					break;
				case 7:
					// For current and voltage the port is read and assigned back as it is; only
					// the SibPort type set below changes.
					PortSibCurrentInfo Curr = m_DorleTiaClient.SensorManager.SibCurrentPort;
					m_DorleTiaClient.SensorManager.SibCurrentPort = Curr;
					St = SensorType.Ampere;
					break;
				case 6:
					PortSibVoltageInfo Volt = m_DorleTiaClient.SensorManager.SibVoltagePort;
					m_DorleTiaClient.SensorManager.SibVoltagePort = Volt;
					St = SensorType.Voltage;
					break;
				case 5:
					// The TC port receives the sensor name, the cold-junction mode and the manual
					// compensation temperature in Celsius before it is written back.
					PortSibTCInfo STC = m_DorleTiaClient.SensorManager.SibTCPort;
					St = SensorType.TC;
					STC.SensorType = obj.InputName;
					STC.ColdJunction.Mode = (ColdJunctionCompensationInfo.CompensationMode) obj.CJMode;
					STC.ColdJunction.ManualTemp = Temperature.FromCelsius(obj.CJComp);
					m_DorleTiaClient.SensorManager.SibTCPort = STC;
					break;
			}
			// The port type is switched last, after the per-port settings above have been stored.
			m_DorleTiaClient.SensorManager.SibPort = St;
			return true;
		}
		public TRefSensType ReadRefSensType_57()
		{
			TRefSensType RSens;
			try{
				// Reads three sensor flags, then the device model. Models below 5000 report the
				// XDIFF follow flag, while models of 5000 and up always report false. Any
				// exception clears all four flags.
				RSens.CnvrtReftoTemp = m_DorleTiaClient.SensorManager.XRefConvertToTemperature;	
				RSens.UseExtReference = m_DorleTiaClient.SensorManager.UseExternalReferenceSensor;
				RSens.SetFollowsTrue = m_DorleTiaClient.SensorManager.EnableSetFollowsXREF;
				CalibratorDeviceInfo DevInfo = m_DorleTiaClient.CalibratorManager.CalibratorDevice;
				if (DevInfo.ModelId<5000) 
				{
					RSens.SetFollowsDiff = m_DorleTiaClient.SensorManager.EnableSetFollowsXDIFF;
				}
				else
				{
					RSens.SetFollowsDiff = false;
				}
				return RSens;
			}catch{
				RSens.CnvrtReftoTemp = false;
				RSens.SetFollowsDiff = false;
				RSens.UseExtReference = false;
				RSens.SetFollowsTrue = false;
				return  RSens;
			}
		}
		public bool WriteRefSensType_57(TRefSensType RSens)
		{
			try{
				m_DorleTiaClient.SensorManager.XRefConvertToTemperature = RSens.CnvrtReftoTemp;
				m_DorleTiaClient.SensorManager.UseExternalReferenceSensor = RSens.UseExtReference;
				m_DorleTiaClient.SensorManager.EnableSetFollowsXREF = RSens.SetFollowsTrue;
				CalibratorDeviceInfo DevInfo = m_DorleTiaClient.CalibratorManager.CalibratorDevice;
				// Mirrors ReadRefSensType_57: the XDIFF flag is written only for model ids below
				// 5000 and is skipped otherwise, still returning true. Flags written before an
				// exception stay written.
				if (DevInfo.ModelId<5000) 
				{
					m_DorleTiaClient.SensorManager.EnableSetFollowsXDIFF = RSens.SetFollowsDiff;
				}
				return true;
			}catch
			{
				return false;
			}
		}
		public bool GetXRefXDiffStatus_60(ref TStatusXRefXDiff XStatus)
		{
			// On entry, a value of 1 in XRefStatus or XDiffStatus asks for that sensor to be
			// checked. Both are reset to 0 and set back to 1 only when a TEDS with the matching
			// template is found: an RTD for XREF, a thermocouple for XDIFF.
			bool UseDif = XStatus.XDiffStatus == 1;
			bool UseReference = XStatus.XRefStatus == 1;
			XStatus.XRefStatus = 0;
			XStatus.XDiffStatus = 0;
			XStatus.XRefCoefType = 0;
			try{
				if (UseReference)
				{
					Cyrivik.Syrevo.Communication.JCDAO.Teds T = m_DorleTiaClient.SensorManager.RibXREFPort.Teds;
					if (T != null) 
					{
						var Rtd = T.Sensor as SensorTemplateRtd;
						if (Rtd != null) 
						{
							XStatus.RefSerialNo = T.SerialNumberExtended;
							XStatus.RefMaker = T.ManufacturerId;;
							XStatus.XRefStatus = 1;
							Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd.RtdCoefIts90 CoefIts90= Rtd.Coef as SensorTemplateRtd.RtdCoefIts90;
							Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd.RtdCoefCvD CoefCvD = Rtd.Coef as SensorTemplateRtd.RtdCoefCvD;
							// Here 2 means ITS-90, 1 means CvD and 0 means neither.
							// ReadXRefCoef_62 uses 1 and 0 for the same two coefficient types.
							if (CoefIts90 != null) 
							{
								XStatus.XRefCoefType = 2;
							}
							if (CoefCvD != null) 
							{
								XStatus.XRefCoefType = 1;
							}
						}
					}
				}
				if (UseDif)
				{
					Cyrivik.Syrevo.Communication.JCDAO.Teds T = m_DorleTiaClient.SensorManager.RibXDIFFPort.Teds;
					if (T != null) 
					{
						// Serial and maker are copied as soon as a TEDS exists, even when its
						// sensor is not a thermocouple and XDiffStatus stays 0.
						XStatus.XDifSerialNo = T.SerialNumberExtended;
						XStatus.XDifMakerId = T.ManufacturerId;;
						var RTcSens = T.Sensor as SensorTemplateTc;
						if (RTcSens != null) 
						{
							XStatus.XDiffStatus = 1;
						}
					}
				}
				return true;
			}catch (Exception ex)
			{
				DumpException("[GetXRefXDiffStatus_60] Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
				return false;
			}
		}
		/// <summary>
		/// Maps 0, 1 and 2 to three-letter unit names in the same order as TempUnitToXTC. Any other
		/// code gives the Celsius name.
		/// </summary>
		public string MapTempUnitToStr(byte Tunit)
		{
			switch (Tunit) 
			{
				case 0:
					return "CEL";
				case 1:
					return "FAR";
				case 2:
					return "KEL";
				default:
					return "CEL";
			}
		}
		public void ReadXRefCoef_62(ref TTedsData XRef)
		{
			// Every field is cleared first, so a missing TEDS, a non-RTD sensor or an exception
			// still returns a fully defined struct.
			XRef.ManufacturerId = 0;
			XRef.ModelNumber = 0;
			XRef.VersionLetter = '0';
			XRef.VersionNumber = 0;
			XRef.SerialNumberExtended = "";
			XRef.CoefType = 0;
			XRef.Template = 0;
			XRef.TempUnit = 0;
			XRef.Sens_MinTemp = 0;
			XRef.Sens_MaxTemp = 0;
			XRef.Sens_MinElecVal = 0;
			XRef.Sens_MaxElecVal = 0;
			XRef.Sens_CalInitials = "";
			XRef.CalDate_day = 0;
			XRef.CalDate_month = 0;
			XRef.CalDate_year = 0;
			XRef.Sens_CalPeriod = 0;
			XRef.Sens_RespTime = 0;
			XRef.Sens_Location = 0;
			XRef.Sens_MeasID = 0;
			XRef.MaxExcitation = 0;
			XRef.Excitation = 0;
			XRef.Selfheating = 0;
			XRef.Sens_ElecSigType = 0;
			XRef.Sens_MapMeth = 0;
			XRef.ITS90_RTPW = 0;
			XRef.ITS90_AHR = 0;
			XRef.ITS90_BHR = 0;
			XRef.ITS90_CHR = 0;
			XRef.ITS90_DHR = 0;
			XRef.ITS90_ALR = 0;
			XRef.ITS90_BLR = 0;
			XRef.ITS90_CLR = 0;
			XRef.ITS90_C2LR = 0;
			XRef.ITS90_C3LR = 0;
			XRef.ITS90_C4LR = 0;
			XRef.ITS90_C5LR = 0;
			XRef.ITS90_WHR = 0;
			XRef.CVD_R0 = 0;
			XRef.CVD_A = 0;
			XRef.CVD_B = 0;
			XRef.CVD_C = 0;
			XRef.Sens_CJ_ONOFF = 0;
			XRef.CJC_Cvd_R0 = 0;
			XRef.CJC_Cvd_A = 0;
			XRef.CJC_Cvd_B = 0;
			XRef.CJC_Cvd_C = 0;
			XRef.TC_Res = 0;
			XRef.Correction_A = 0;
			XRef.Correction_B = 0;
			XRef.Correction_C = 0;
			try{
				Cyrivik.Syrevo.Communication.JCDAO.Teds T = m_DorleTiaClient.SensorManager.RibXREFPort.Teds;
				if (!object.ReferenceEquals(T, null))
				{
					XRef.ManufacturerId = T.ManufacturerId;
					XRef.ModelNumber = T.ModelNumber;
					XRef.VersionLetter = T.VersionLetter;
					XRef.VersionNumber = T.VersionNumber;
					XRef.SerialNumberExtended = T.SerialNumberExtended;
					// Template is 2 for the XREF TEDS and TempUnit is always 0; ReadXDiffCoef_64
					// uses Template 1.
					XRef.Template = 2;
					XRef.TempUnit = 0;
					XRef.Sens_CalInitials = T.Sensor.CalInitials;
					DateTime TimeO = T.Sensor.CalDate;
					XRef.CalDate_day = TimeO.Day;
					XRef.CalDate_month = TimeO.Month;
					XRef.CalDate_year = TimeO.Year;
					XRef.Sens_CalPeriod = T.Sensor.CalPeriod;
					XRef.Sens_MinTemp = T.Sensor.MinPhysVal;
					XRef.Sens_MaxTemp = T.Sensor.MaxPhysVal;
					XRef.Sens_ElecSigType = (byte) T.Sensor.ElecSigType;
					XRef.Sens_MapMeth = (byte) T.Sensor.MapMeth;
					XRef.Sens_MaxElecVal = T.Sensor.MaxElecVal;
					XRef.Sens_MinElecVal = T.Sensor.MinElecVal;
					XRef.Sens_RespTime = T.Sensor.RespTime;
					XRef.Sens_Location = 1;
					XRef.Sens_MeasID = T.Sensor.MeasID;
					var Rtd = T.Sensor as SensorTemplateRtd;
					if (Rtd != null) 
					{
						XRef.MaxExcitation = Rtd.ExciteAmplMax;
						XRef.Excitation = Rtd.ExciteAmplNom;
						XRef.Selfheating = Rtd.SelfHeating;
						var RtdCoefCvD = Rtd.Coef as SensorTemplateRtd.RtdCoefCvD;
						var RtdCoefIts90 = Rtd.Coef as SensorTemplateRtd.RtdCoefIts90;
						// CoefType 0 means CvD and 1 means ITS-90, the codes that WriteXRefCoef_63
						// expects back. If neither class matches, CoefType stays 0 and every
						// coefficient stays zero.
						if (RtdCoefCvD != null) 
						{
							XRef.CoefType = 0;
							XRef.CVD_R0 = RtdCoefCvD.R0;
							XRef.CVD_A = RtdCoefCvD.A;
							XRef.CVD_B = RtdCoefCvD.B;
							XRef.CVD_C = RtdCoefCvD.C;
						}
						else if (RtdCoefIts90 != null) 
						{
							XRef.CoefType = 1;
							XRef.ITS90_RTPW = RtdCoefIts90.RTPW;
							XRef.ITS90_AHR = RtdCoefIts90.AHR;
							XRef.ITS90_BHR = RtdCoefIts90.BHR;
							XRef.ITS90_CHR = RtdCoefIts90.CHR;
							XRef.ITS90_DHR = RtdCoefIts90.DHR;
							XRef.ITS90_ALR = RtdCoefIts90.ALR;
							XRef.ITS90_BLR = RtdCoefIts90.BLR;
							XRef.ITS90_CLR = RtdCoefIts90.CLR;
							XRef.ITS90_C2LR = RtdCoefIts90.C2LR;
							XRef.ITS90_C3LR = RtdCoefIts90.C3LR;
							XRef.ITS90_C4LR = RtdCoefIts90.C4LR;
							XRef.ITS90_C5LR = RtdCoefIts90.C5LR;
							XRef.ITS90_WHR = RtdCoefIts90.W;
						}
					}
				}
			}catch (Exception ex)
			{
				DumpException("[WriteXDiffCoef_65] Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
			}
		}
		/// <summary>
		/// Gives a new TEDS placeholder identity values and coefficients. XRef.Sensor must already
		/// be a SensorTemplateRtd, as WriteXRefCoef_63 sets it before the call. The ITS-90 set is
		/// assigned first and then replaced by the CvD set, so Coef ends as CvD with R0 100.
		/// </summary>
		public void InitXRef(ref Cyrivik.Syrevo.Communication.JCDAO.Teds XRef)
		{
			XRef.ManufacturerId = 0;
			XRef.ModelNumber = 0;
			XRef.VersionLetter = 'A';
			XRef.VersionNumber = 0;
			XRef.SerialNumberExtended = "Dummy";
			XRef.SerialNumber = 0;
			Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd Rtd = XRef.Sensor as Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd;
			Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd.RtdCoefIts90 RtdIts90 = new Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd.RtdCoefIts90();
			RtdIts90.RTPW = 100;
			RtdIts90.AHR = 0;
			RtdIts90.BHR = 0;
			RtdIts90.CHR = 0;
			RtdIts90.DHR = 0;
			RtdIts90.ALR = 0;
			RtdIts90.BLR = 0;
			RtdIts90.CLR = 0;
			RtdIts90.C2LR = 0;
			RtdIts90.C3LR = 0;
			RtdIts90.C4LR = 0;
			RtdIts90.C5LR = 0;
			RtdIts90.W = 0;
			Rtd.Coef = RtdIts90;
			Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd.RtdCoefCvD RtdCvd = new Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd.RtdCoefCvD();
			RtdCvd.R0 = 100;
			RtdCvd.A = 0;
			RtdCvd.B = 0;
			RtdCvd.C = 0;
			Rtd.Coef = RtdCvd;
		}
		public bool WriteXRefCoef_63(TTedsData XRef)
		{
			// Uses the TEDS already on the XREF port, or builds a new RTD TEDS filled by InitXRef.
			// Fields from XRef are copied onto it and the port is written back. Ok becomes false
			// for a CoefType other than 0 or 1, or for a non-RTD sensor, but the TEDS is still
			// written in those cases.
			bool Ok = true;
			try{
				Cyrivik.Syrevo.Communication.JCDAO.Teds T;
				if (m_DorleTiaClient.SensorManager.RibXREFPort.Teds != null) 
				{
					T = m_DorleTiaClient.SensorManager.RibXREFPort.Teds;
				}
				else
				{
					T = new Cyrivik.Syrevo.Communication.JCDAO.Teds();
					Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd Rtd = new Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd();
					T.Sensor = Rtd;
					InitXRef(ref T);
				}
				if (T != null) 
				{
					T.ManufacturerId = XRef.ManufacturerId;
					T.SerialNumberExtended = XRef.SerialNumberExtended;
					T.ModelNumber = XRef.ModelNumber;
					T.VersionNumber = XRef.VersionNumber;
					XRef.TempUnit = 0;
					T.Sensor.CalInitials = XRef.Sens_CalInitials;
					// TEDS dates carry no time of day. An impossible date, such as day 0, which
					// ReadXRefCoef_62 returns when no TEDS exists, throws here and makes the
					// method return false.
					DateTime TimeO = new DateTime(XRef.CalDate_year,XRef.CalDate_month,XRef.CalDate_day);
					T.Sensor.CalDate = TimeO;
					T.Sensor.CalPeriod = XRef.Sens_CalPeriod;
					T.Sensor.MinPhysVal = XRef.Sens_MinTemp;
					T.Sensor.MaxPhysVal = XRef.Sens_MaxTemp;
					// ElecSigType is always set to resistance for this RTD sensor, while MapMeth
					// is the host's byte cast to the enum.
					T.Sensor.ElecSigType = Cyrivik.Syrevo.Communication.JCDAO.SensorTemplate.ElecSigTypeEnum.ResistanceSensor;
					T.Sensor.MapMeth = (Cyrivik.Syrevo.Communication.JCDAO.SensorTemplate.MapMethEnum) XRef.Sens_MapMeth;
					T.Sensor.MaxElecVal = XRef.Sens_MaxElecVal;
					T.Sensor.MinElecVal = XRef.Sens_MinElecVal;
					T.Sensor.RespTime = XRef.Sens_RespTime;
					T.Sensor.MeasID = XRef.Sens_MeasID;
					var Rtd = T.Sensor as SensorTemplateRtd;
					if (Rtd != null) 
					{
						Rtd.ExciteAmplMax = XRef.MaxExcitation;
						Rtd.ExciteAmplNom = XRef.Excitation;
						Rtd.SelfHeating = XRef.Selfheating;
						Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd.RtdCoefIts90 RtdIts90;
						Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd.RtdCoefCvD RtdCvd;
						if (XRef.CoefType == 1) 
						{
							RtdIts90 = new Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd.RtdCoefIts90();
							RtdIts90.RTPW = XRef.ITS90_RTPW;
							RtdIts90.AHR = XRef.ITS90_AHR;
							RtdIts90.BHR = XRef.ITS90_BHR;
							RtdIts90.CHR = XRef.ITS90_CHR;
							RtdIts90.DHR = XRef.ITS90_DHR;
							RtdIts90.ALR = XRef.ITS90_ALR;
							RtdIts90.BLR = XRef.ITS90_BLR;
							RtdIts90.CLR = XRef.ITS90_CLR;
							RtdIts90.C2LR = XRef.ITS90_C2LR;
							RtdIts90.C3LR = XRef.ITS90_C3LR;
							RtdIts90.C4LR = XRef.ITS90_C4LR;
							RtdIts90.C5LR = XRef.ITS90_C5LR;
							RtdIts90.W = XRef.ITS90_WHR;
							Rtd.Coef = RtdIts90;
						}
						else if (XRef.CoefType == 0) 
						{
							RtdCvd = new Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd.RtdCoefCvD();
							RtdCvd.R0 = XRef.CVD_R0;
							RtdCvd.A = XRef.CVD_A;
							RtdCvd.B = XRef.CVD_B;
							RtdCvd.C = XRef.CVD_C;
							Rtd.Coef = RtdCvd;
						}
						else
						{
							Ok = false;
						}
					}
					else
					{
						Ok = false;
					}
					PortRibXREFInfo IPort = m_DorleTiaClient.SensorManager.RibXREFPort;
					IPort.Teds = T;
					m_DorleTiaClient.SensorManager.RibXREFPort = IPort;
					// Each flag is saved, set to false and set back to its saved value. Both
					// settings end as they were, but each is written twice after the new TEDS.
					bool UseX = m_DorleTiaClient.SensorManager.UseExternalReferenceSensor;
					m_DorleTiaClient.SensorManager.UseExternalReferenceSensor = false;
					m_DorleTiaClient.SensorManager.UseExternalReferenceSensor = UseX;
					UseX = m_DorleTiaClient.SensorManager.XRefConvertToTemperature;
					m_DorleTiaClient.SensorManager.XRefConvertToTemperature = false;
					m_DorleTiaClient.SensorManager.XRefConvertToTemperature = UseX;
				}
				else
				{
					Ok = false;
				}
				return Ok;
			}catch (Exception ex)
			{
				DumpException("[WriteXDiffCoef_65] Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
				return false;
			}
		}
		/// <summary>
		/// Needs an existing XREF TEDS and returns false without any write when there is none. The
		/// coefficient branch casts the sensor to SensorTemplateRtd, so a non-RTD sensor throws, is
		/// logged, and returns false.
		/// </summary>
		public bool UpdateSysCalibData_301(bool coef,TTedsData SysCal)
		{
			bool Ok = true;
			try{
				Cyrivik.Syrevo.Communication.JCDAO.Teds T;
				if (m_DorleTiaClient.SensorManager.RibXREFPort.Teds != null) 
				{
					T = m_DorleTiaClient.SensorManager.RibXREFPort.Teds;
				}
				else
				{
					Ok = false;
					return Ok;
				}
				if (T != null) 
				{
					T.ModelNumber = SysCal.ModelNumber;
					T.Sensor.CalInitials = SysCal.Sens_CalInitials;
					// The model number, initials and date are updated here, and with coef the
					// ITS-90 coefficients of the XREF sensor.
					DateTime TimeO = new DateTime(SysCal.CalDate_year,SysCal.CalDate_month,SysCal.CalDate_day);
					T.Sensor.CalDate = TimeO;
					if (coef)
					{
						Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd.RtdCoefIts90 RtdIts90;
						RtdIts90 = new Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd.RtdCoefIts90();
						RtdIts90.RTPW = SysCal.ITS90_RTPW;
						RtdIts90.AHR = SysCal.ITS90_AHR;
						RtdIts90.BHR = SysCal.ITS90_BHR;
						RtdIts90.CHR = SysCal.ITS90_CHR;
						RtdIts90.DHR = SysCal.ITS90_DHR;
						RtdIts90.ALR = SysCal.ITS90_ALR;
						RtdIts90.BLR = SysCal.ITS90_BLR;
						RtdIts90.CLR = SysCal.ITS90_CLR;
						// Only RTPW, AHR to DHR, ALR to CLR and W are copied. C2LR to C5LR are not
						// set, so the new object's own initial values for them are written.
						RtdIts90.W = SysCal.ITS90_WHR;
						((Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateRtd) T.Sensor).Coef = RtdIts90;
					}
					// The port is read again and only its Teds is replaced before the write, so
					// its other settings keep their current values.
					PortRibXREFInfo IPort = m_DorleTiaClient.SensorManager.RibXREFPort;
					IPort.Teds = T;
					m_DorleTiaClient.SensorManager.RibXREFPort = IPort;
				}
				else
				{
					Ok = false;
				}
				return Ok;
			}catch (Exception ex)
			{
				DumpException("[UpdateSysCalibDato_301] Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
				return false;
			}
		}
		public void ReadXDiffCoef_64(ref TTedsData XDif)
		{
			XDif.ManufacturerId = 0;
			XDif.ModelNumber = 0;
			XDif.VersionLetter = '0';
			XDif.VersionNumber = 0;
			XDif.SerialNumberExtended = "";
			XDif.CoefType = 0;
			XDif.Template = 0;
			XDif.TempUnit = 0;
			XDif.Sens_MinTemp = 0;
			XDif.Sens_MaxTemp = 0;
			XDif.Sens_MinElecVal = 0;
			XDif.Sens_MaxElecVal = 0;
			XDif.Sens_CalInitials = "";
			XDif.CalDate_day = 0;
			XDif.CalDate_month = 0;
			XDif.CalDate_year = 0;
			XDif.Sens_CalPeriod = 0;
			XDif.Sens_RespTime = 0;
			XDif.Sens_Location = 0;
			XDif.Sens_MeasID = 0;
			XDif.MaxExcitation = 0;
			XDif.Excitation = 0;
			XDif.Selfheating = 0;
			XDif.Sens_ElecSigType = 0;
			XDif.Sens_MapMeth = 0;
			XDif.ITS90_RTPW = 0;
			XDif.ITS90_AHR = 0;
			XDif.ITS90_BHR = 0;
			XDif.ITS90_CHR = 0;
			XDif.ITS90_DHR = 0;
			XDif.ITS90_ALR = 0;
			XDif.ITS90_BLR = 0;
			XDif.ITS90_CLR = 0;
			XDif.ITS90_C2LR = 0;
			XDif.ITS90_C3LR = 0;
			XDif.ITS90_C4LR = 0;
			XDif.ITS90_C5LR = 0;
			XDif.ITS90_WHR = 0;
			XDif.CVD_R0 = 0;
			XDif.CVD_A = 0;
			XDif.CVD_B = 0;
			XDif.CVD_C = 0;
			XDif.Sens_CJ_ONOFF = 0;
			XDif.CJC_Cvd_R0 = 0;
			XDif.CJC_Cvd_A = 0;
			XDif.CJC_Cvd_B = 0;
			XDif.CJC_Cvd_C = 0;
			XDif.TC_Res = 0;
			XDif.Correction_A = 0;
			XDif.Correction_B = 0;
			XDif.Correction_C = 0;
			try{
				Cyrivik.Syrevo.Communication.JCDAO.Teds T = m_DorleTiaClient.SensorManager.RibXDIFFPort.Teds;
				if (!object.ReferenceEquals(T, null))
				{
					XDif.ManufacturerId = T.ManufacturerId;
					XDif.ModelNumber = T.ModelNumber;
					XDif.VersionLetter = T.VersionLetter;
					XDif.VersionNumber = T.VersionNumber;
					XDif.SerialNumberExtended = T.SerialNumberExtended;
					// Template 1 marks the XDIFF TEDS, and TempUnit is 0. When the sensor is not a
					// thermocouple, the thermocouple fields stay zero.
					XDif.Template = 1;
					XDif.TempUnit = 0;
					XDif.Sens_CalInitials = T.Sensor.CalInitials;
					DateTime TimeO = T.Sensor.CalDate;
					XDif.CalDate_day = TimeO.Day;
					XDif.CalDate_month = TimeO.Month;
					XDif.CalDate_year = TimeO.Year;
					XDif.Sens_CalPeriod = T.Sensor.CalPeriod;
					XDif.Sens_MinTemp = T.Sensor.MinPhysVal;
					XDif.Sens_MaxTemp = T.Sensor.MaxPhysVal;
					XDif.Sens_ElecSigType = (byte) T.Sensor.ElecSigType;
					XDif.Sens_MapMeth = (byte) T.Sensor.MapMeth;
					XDif.Sens_MaxElecVal = T.Sensor.MaxElecVal;
					XDif.Sens_MinElecVal = T.Sensor.MinElecVal;
					XDif.Sens_Location = 1;
					XDif.Sens_RespTime = T.Sensor.RespTime;
					XDif.Sens_MeasID = T.Sensor.MeasID;
					var RTcSens = T.Sensor as SensorTemplateTc;
					if (RTcSens != null) 
					{
						// The thermocouple type and the cold-junction source are cast to byte from
						// their enums; WriteXDiffCoef_65 casts them back.
						XDif.CoefType =  (byte) RTcSens.Type;
						XDif.Sens_CJ_ONOFF =  (byte) RTcSens.CJSource;
						XDif.CJC_Cvd_R0 = RTcSens.RtdCoefR0;
						XDif.CJC_Cvd_A = RTcSens.RtdCoefA;
						XDif.CJC_Cvd_B = RTcSens.RtdCoefB;
						XDif.CJC_Cvd_C = RTcSens.RtdCoefC;
						XDif.TC_Res = RTcSens.SensorImped;
						XDif.Correction_A = RTcSens.TcCoefA;
						XDif.Correction_B = RTcSens.TcCoefB;
						XDif.Correction_C = RTcSens.TcCoefC;
					}
				}
				else
				{
					// A missing TEDS only logs a line, and the cleared struct is returned to the
					// host.
					DumpException("[WriteXDiffCoef_65] bad read: Teds T = m_DorleTiaClient.SensorManager.RibXDIFFPort.Teds");
				}
			}catch (Exception ex)
			{
				DumpException("[WriteXDiffCoef_65] Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
			}
		}
		public void InitXDiff(ref Cyrivik.Syrevo.Communication.JCDAO.Teds XDif)
		{
			XDif.ManufacturerId = 0;
			XDif.ModelNumber = 0;
			XDif.VersionLetter = 'A';
			XDif.VersionNumber = 0;
			XDif.SerialNumberExtended = "Dummy";
			XDif.SerialNumber = 0;
			// The thermocouple defaults apply only when XDif.Sensor is already a SensorTemplateTc;
			// otherwise only the identity fields are set.
			Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateTc TempT = XDif.Sensor as Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateTc;
			if (TempT != null) 
			{
				TempT.CJSource = Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateTc.CJSourceEnum.CjcRequired;
				TempT.RtdCoefR0 = 100;
				TempT.RtdCoefA = 0;
				TempT.RtdCoefB = 0;
				TempT.RtdCoefC = 0;
				TempT.SensorImped = 0;
				TempT.TcCoefA = 0;
				TempT.TcCoefB = 0;
				TempT.TcCoefC = 0;
			}
		}
		public bool WriteXDiffCoef_65(TTedsData XDif)
		{
			bool Ok = true;
			try{
				Cyrivik.Syrevo.Communication.JCDAO.Teds T;
				if (m_DorleTiaClient.SensorManager.RibXDIFFPort.Teds != null) 
				{
					T = m_DorleTiaClient.SensorManager.RibXDIFFPort.Teds;
				}
				else
				{
					// InitXDiff runs before the new thermocouple template is attached, so its
					// thermocouple defaults take effect only if the new Teds already holds one.
					// The values copied from XDif below replace them either way.
					T = new Cyrivik.Syrevo.Communication.JCDAO.Teds();
					InitXDiff(ref T);
					Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateTc X = new Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateTc();
					T.Sensor = X;
				}
				if (T != null) 
				{
					T.ManufacturerId = XDif.ManufacturerId;
					T.ModelNumber = XDif.ModelNumber;
					T.VersionNumber = XDif.VersionNumber;
					T.SerialNumberExtended = XDif.SerialNumberExtended;
					T.Sensor.CalInitials = XDif.Sens_CalInitials;
					DateTime TimeO = new DateTime(XDif.CalDate_year,XDif.CalDate_month,XDif.CalDate_day);
					T.Sensor.CalDate = TimeO;
					T.Sensor.CalPeriod = XDif.Sens_CalPeriod;
					T.Sensor.MinPhysVal = XDif.Sens_MinTemp;
					T.Sensor.MaxPhysVal = XDif.Sens_MaxTemp;
					// Signal type and mapping are always set to voltage and thermocouple, and the
					// host's CoefType becomes the thermocouple type enum.
					T.Sensor.ElecSigType = Cyrivik.Syrevo.Communication.JCDAO.SensorTemplate.ElecSigTypeEnum.VoltageSensor;
					T.Sensor.MapMeth = Cyrivik.Syrevo.Communication.JCDAO.SensorTemplate.MapMethEnum.Thermocouple;
					T.Sensor.MaxElecVal = XDif.Sens_MaxElecVal;
					T.Sensor.MinElecVal = XDif.Sens_MinElecVal;
					T.Sensor.RespTime = XDif.Sens_RespTime;
					T.Sensor.MeasID = XDif.Sens_MeasID;
					var TcSens = T.Sensor as SensorTemplateTc;
					if (TcSens != null) 
					{
						TcSens.CJSource = (Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateTc.CJSourceEnum) XDif.Sens_CJ_ONOFF;
						TcSens.RtdCoefR0 = XDif.CJC_Cvd_R0;
						TcSens.RtdCoefA = XDif.CJC_Cvd_A;
						TcSens.RtdCoefB = XDif.CJC_Cvd_B;
						TcSens.RtdCoefC = XDif.CJC_Cvd_C;
						TcSens.SensorImped = XDif.TC_Res;
						TcSens.TcCoefA = XDif.Correction_A;
						TcSens.TcCoefB = XDif.Correction_B;
						TcSens.TcCoefC = XDif.Correction_C;
						TcSens.Type = (Cyrivik.Syrevo.Communication.JCDAO.SensorTemplateTc.TypeEnum) XDif.CoefType;
					}
					else
					{
						Ok = false;
					}
					PortRibXDIFFInfo IPort = m_DorleTiaClient.SensorManager.RibXDIFFPort;
					IPort.Teds = T;
					m_DorleTiaClient.SensorManager.RibXDIFFPort = IPort;
					bool UseX = m_DorleTiaClient.SensorManager.UseExternalReferenceSensor;
					m_DorleTiaClient.SensorManager.UseExternalReferenceSensor = UseX;
				}
				else
				{
					Ok = false;
				}
				return Ok;
			}catch (Exception ex)
			{
				DumpException("[WriteXDiffCoef_65] Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
				return false;
			}
		}
		public TInputAdjustment ReadSensorAdj_68(byte InpSelect)
		{
			// The selector picks an input: 0 current, 1 TC, 2 voltage, 3 CJC, 4 XREF, 5 XDIFF, 6
			// RTD 400, 7 RTD 4000. Any other value returns -99999 for both coefficients, with the
			// selector echoed.
			TInputAdjustment d;
			d.InputSelect = InpSelect;
			d.A_Coef = -99999;
			d.B_Coef = -99999;
			switch (InpSelect) 
			{
				case 0:
					InputAdjustmentInfo ICT;
					ICT = m_DorleTiaClient.SensorManager.SibCurrentPortAdjustment;
					d.A_Coef = ICT.A;
					d.B_Coef = ICT.B;
					break;
				case 1:
					InputAdjustmentInfo ICT2;
					ICT2 = m_DorleTiaClient.SensorManager.SibTCPortAdjustment;
					d.A_Coef = ICT2.A;
					d.B_Coef = ICT2.B;
					break;
				case 2:
					InputAdjustmentInfo ICT3;
					ICT3 = m_DorleTiaClient.SensorManager.SibVoltagePortAdjustment;
					d.A_Coef = ICT3.A;
					d.B_Coef = ICT3.B;
					break;
				case 3:
					InputAdjustmentInfo ICT4;
					ICT4 = m_DorleTiaClient.SensorManager.SibCJCPortAdjustment;
					d.A_Coef = ICT4.A;
					d.B_Coef = ICT4.B;
					break;
				case 4:
					InputAdjustmentInfo ICT5;
					ICT5 = m_DorleTiaClient.SensorManager.RibXRefPortAdjustment;
					d.A_Coef = ICT5.A;
					d.B_Coef = ICT5.B;
					break;
				case 5:
					InputAdjustmentInfo ICT6;
					ICT6 = m_DorleTiaClient.SensorManager.RibXDiffPortAdjustment;
					d.A_Coef = ICT6.A;
					d.B_Coef = ICT6.B;
					break;
				case 6:
					InputAdjustmentInfo ICT7;
					ICT7 = m_DorleTiaClient.SensorManager.SibRTD400PortAdjustment;
					d.A_Coef = ICT7.A;
					d.B_Coef = ICT7.B;
					break;
				case 7:
					InputAdjustmentInfo ICT8;
					ICT8 = m_DorleTiaClient.SensorManager.SibRTD4000PortAdjustment;
					d.A_Coef = ICT8.A;
					d.B_Coef = ICT8.B;
					break;
			}
			return d;
		}
		public bool WriteSensorAdj_69(int InpSelect, double ACoef, double BCoef)
		{
			// Uses the same selector order as ReadSensorAdj_68. Each adjustment is read, its A and
			// B are replaced, and it is written back. An unknown selector returns false without
			// any write.
			switch (InpSelect) 
			{
				case 0:
					InputAdjustmentInfo CTK;
					CTK = m_DorleTiaClient.SensorManager.SibCurrentPortAdjustment;
					CTK.A = ACoef;
					CTK.B = BCoef;
					m_DorleTiaClient.SensorManager.SibCurrentPortAdjustment = CTK;
					return true;
				case 1:
					InputAdjustmentInfo CTS1;
					CTS1 = m_DorleTiaClient.SensorManager.SibTCPortAdjustment;
					CTS1.A = ACoef;
					CTS1.B = BCoef;
					m_DorleTiaClient.SensorManager.SibTCPortAdjustment = CTS1;
					return true;
				case 2:
					JCDAO.InputAdjustmentInfo CTS;
					CTS = m_DorleTiaClient.SensorManager.SibVoltagePortAdjustment;
					CTS.A = ACoef;
					CTS.B = BCoef;
					m_DorleTiaClient.SensorManager.SibVoltagePortAdjustment = CTS;
					return true;
				case 3:
					InputAdjustmentInfo CTK2;
					CTK2 = m_DorleTiaClient.SensorManager.SibCJCPortAdjustment;
					CTK2.A = ACoef;
					CTK2.B = BCoef;
					m_DorleTiaClient.SensorManager.SibCJCPortAdjustment = CTK2;
					return true;
				case 4:
					InputAdjustmentInfo CTK3;
					CTK3 = m_DorleTiaClient.SensorManager.RibXRefPortAdjustment;
					CTK3.A = ACoef;
					CTK3.B = BCoef;
					m_DorleTiaClient.SensorManager.RibXRefPortAdjustment = CTK3;
					return true;
				case 5:
					InputAdjustmentInfo CTK4;
					CTK4 = m_DorleTiaClient.SensorManager.RibXDiffPortAdjustment;
					CTK4.A = ACoef;
					CTK4.B = BCoef;
					m_DorleTiaClient.SensorManager.RibXDiffPortAdjustment = CTK4;
					return true;
				case 6:
					InputAdjustmentInfo CTK5;
					CTK5 = m_DorleTiaClient.SensorManager.SibRTD400PortAdjustment;
					CTK5.A = ACoef;
					CTK5.B = BCoef;
					m_DorleTiaClient.SensorManager.SibRTD400PortAdjustment = CTK5;
					return true;
				case 7:
					InputAdjustmentInfo CTK6;
					CTK6 = m_DorleTiaClient.SensorManager.SibRTD4000PortAdjustment;
					CTK6.A = ACoef;
					CTK6.B = BCoef;
					m_DorleTiaClient.SensorManager.SibRTD4000PortAdjustment = CTK6;
					return true;
				default:
					return false;
			}
		}
		public TInternReadData ReadInternData_70(byte IntDataSelect)
		{
			JCDAO.LogicalSensorsInfo LogD;
			SensorTC1StatusInfo STC1S;
			SensorTC2StatusInfo STC2S;
			SensorCBStatusInfo SCBS;
			SensorCJAmbientStatusInfo SCJS;
			CBADConverterInfo AdConv;
			TInternReadData Rd;
			TInternReadData Nrd;
			try{
				// Entry and exit are logged with timestamps to the dump file on every call.
				DumpException(System.DateTime.Now + " Telegram enter..");
				Rd.IntDataSelect = IntDataSelect;
				switch (IntDataSelect) 
				{
					case 0:
						LogD = m_DorleTiaClient.SensorManager.LiveSensors;
						AdConv = m_DorleTiaClient.SensorManager.CBADConverter;
						// A null converter snapshot is fetched once more. If it is still null, the
						// lines below throw and the catch returns the empty selector-8 result.
						if (object.ReferenceEquals(AdConv, null))
						{
							AdConv = m_DorleTiaClient.SensorManager.CBADConverter;
						}
						// For selector 0 the input value comes from the AD converter's RTD
						// channel, while the unit type and temperature come from the READ logical
						// sensor.
						Rd.MeasureUnitType = (byte) LogD.READData.Input.InputType;
						Rd.Input = AdConv.RTD.Value.InputValue;
						Rd.TempCelcius = LogD.READData.Input.TemperatureValue.Celsius;
						Rd.CJTempToInput = 0;
						break;
					case 1:
						LogD = m_DorleTiaClient.SensorManager.LiveSensors;
						Rd.MeasureUnitType = (byte) LogD.TRUEData.Input.InputType;
						Rd.Input = LogD.TRUEData.Input.InputValue;
						Rd.TempCelcius = LogD.TRUEData.Input.TemperatureValue.Celsius;
						Rd.CJTempToInput = 0;
						break;
					case 2:
						LogD = m_DorleTiaClient.SensorManager.LiveSensors;
						Rd.MeasureUnitType = (byte) LogD.SENSORData.Input.InputType;
						Rd.Input = LogD.SENSORData.Input.InputValue;
						Rd.TempCelcius = LogD.SENSORData.Input.TemperatureValue.Celsius;
						Rd.CJTempToInput = 0;
						break;
					case 3:
						STC1S = m_DorleTiaClient.SensorManager.SensorTC1Status;
						Rd.MeasureUnitType = (byte) STC1S.Input.InputType;
						Rd.Input = STC1S.Input.InputValue;
						Rd.TempCelcius = STC1S.Input.TemperatureValue.Celsius;
						Rd.CJTempToInput = 0;
						break;
					case 4:
						STC2S = m_DorleTiaClient.SensorManager.SensorTC2Status;
						Rd.MeasureUnitType = (byte) STC2S.Input.InputType;
						Rd.Input = STC2S.Input.InputValue;
						Rd.TempCelcius = STC2S.Input.TemperatureValue.Celsius;
						Rd.CJTempToInput = 0;
						break;
					case 5:
						LogD = m_DorleTiaClient.SensorManager.LiveSensors;
						Rd.MeasureUnitType = (byte) LogD.XDIFFData.Input.InputType;
						Rd.Input = LogD.XDIFFData.Input.InputValue;
						Rd.TempCelcius = LogD.XDIFFData.Input.TemperatureValue.Celsius;
						Rd.CJTempToInput = 0;
						break;
					case 6:
						SCBS = m_DorleTiaClient.SensorManager.SensorCBStatus;
						Rd.MeasureUnitType = (byte) SCBS.Input.InputType;
						Rd.Input = SCBS.Input.InputValue;
						Rd.TempCelcius = SCBS.Input.TemperatureValue.Celsius;
						Rd.CJTempToInput = 0;
						break;
					case 7:
						SCJS = m_DorleTiaClient.SensorManager.SensorCJAmbientStatus;
						Rd.MeasureUnitType = (byte) SCJS.Input.InputType;
						Rd.Input = SCJS.Input.InputValue;
						Rd.TempCelcius = SCJS.Input.TemperatureValue.Celsius;
						// Only the cold-junction case fills CJTempToInput, with the raw value of
						// its own input reading.
						Rd.CJTempToInput = SCJS.Input.InputValue.Value;
						break;
					default:
						// Selector 8 marks an empty result. It is returned for unknown selectors
						// and, from the catch, after exceptions.
						Rd.IntDataSelect = 8;
						Rd.MeasureUnitType = 0;
						Rd.Input = 0;
						Rd.TempCelcius = 0;
						Rd.CJTempToInput = 0;
						break;
				}
				DumpException(System.DateTime.Now + "Telegram exit..");
				return Rd;
			}catch (Exception ex)
			{
				DumpException(System.DateTime.Now + "Telegram exit ved exception..");
				DumpException("[Dorletia Open] Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
				// Nrd is a separate struct, so the partly filled Rd is not returned after a
				// failure.
				Nrd.Input = 0;
				Nrd.TempCelcius = 0;
				Nrd.CJTempToInput = 0;
				Nrd.MeasureUnitType = 0;
				Nrd.IntDataSelect = 8;
				return Nrd;
			}
		}
		public double ReadCJInputAdjustment_78()
		{
			// This and the following protection, stirrer and FPSC accessors have no try block,
			// except ActivateSilent_113, so device errors reach the host.
			return m_DorleTiaClient.CalibratorManager.CJAdjustmentCoefficient.Value;
		}
		public bool WriteCJInputAdjustment_79(double CJAdjust)
		{
			m_DorleTiaClient.CalibratorManager.CJAdjustmentCoefficient = CJAdjust;
			return true;
		}
		public byte ReadFrequency_93()
		{
			return (byte)  m_DorleTiaClient.CalibratorManager.MainsFrequency;
		}
		public bool WriteFrequency_94(TFrequency Freq)
		{
			// Frequency and code are cast to the device types, and the result is whatever
			// SetFrequencyProtection returns.
			if(m_DorleTiaClient.CalibratorManager.SetFrequencyProtection( (JCDAO.MainsFrequencyType ) Freq.Frequency, (short) Freq.FreqCode))
			{
				return true;
			}
			return false;
		}
		public uint ReadCountry_95()
		{
			return m_DorleTiaClient.CalibratorManager.CountryProtection;
		}
		public bool WriteCountry_96(TLanguage Lang)
		{
			// Returns SetCountryProtection's result, whereas WriteSensorCode_98 returns true after
			// SetSensorProtection whatever that call reports.
			return m_DorleTiaClient.CalibratorManager.SetCountryProtection(Lang.Language,(short) Lang.LangCode);
		}
		public double GetInput()
		{
			// Calls LogOn on every read and returns the sensor channel in Celsius. When LogOn
			// returns false the result is 0, which cannot be told apart from a real reading of 0.
			if (m_DorleTiaClient.AccessManager.LogOn())
			{
				JCDAO.LogicalSensorsInfo Log = m_DorleTiaClient.SensorManager.LiveSensors;
				return Log.SENSORData.Input.TemperatureValue.Celsius;
			}
			return 0;
		}
		public uint ReadSensorCode_97()
		{
			return m_DorleTiaClient.CalibratorManager.SensorProtection;
		}
		public bool WriteSensorCode_98(TSensCode SensCode)
		{
			m_DorleTiaClient.CalibratorManager.SetSensorProtection( SensCode.Sensgroup, (short) SensCode.Code);
			return true;
		}
		public double ReadTSPidParm_100()
		{
			return m_DorleTiaClient.CalibratorManager.GlobalPIDCoefficient.Value;
		}
		public bool WriteTSPidParm_101(double TS)
		{
			m_DorleTiaClient.CalibratorManager.GlobalPIDCoefficient = TS;
			return true;
		}
		public bool ReadCB_ADConverterValues_104(ref TCB_AdConvData CB_ADData)
		{
			JCDAO.CBADConverterInfo CB_AD = m_DorleTiaClient.SensorManager.CBADConverter;
			// Each converter channel is checked for null and zeroed when absent, so a board
			// without that channel still yields a full struct. The RTD block also copies the REF1
			// on and off values.
			if (CB_AD.RTD != null)
			{
				CB_ADData.Rtd_Temperature = CB_AD.RTD.Value.TemperatureValue.Celsius;
				CB_ADData.Rtd_ScaledValue = CB_AD.RTD.Value.InputValue;
				CB_ADData.Rtd_ConverterOn = CB_AD.RTD.ConverterOn;
				CB_ADData.Rtd_ConverterOff = CB_AD.RTD.ConverterOff;
				CB_ADData.Rtd_RefConverterOn = CB_AD.REF1.ConverterOn;
				CB_ADData.Rtd_RefConverterOff = CB_AD.REF1.ConverterOff;
			}
			else
			{
				CB_ADData.Rtd_Temperature = 0;
				CB_ADData.Rtd_ScaledValue = 0;
				CB_ADData.Rtd_ConverterOn = 0;
				CB_ADData.Rtd_ConverterOff = 0;
				CB_ADData.Rtd_RefConverterOn = 0;
				CB_ADData.Rtd_RefConverterOff = 0;
			}
			if (CB_AD.TC1 != null)
			{
				CB_ADData.TC1_Temperature = CB_AD.TC1.Value.TemperatureValue.Celsius;
				CB_ADData.TC1_ScaledValue = CB_AD.TC1.Value.InputValue;
				CB_ADData.TC1_Converter = CB_AD.TC1.ConverterOn;
			}
			else
			{
				CB_ADData.TC1_Temperature = 0;
				CB_ADData.TC1_ScaledValue = 0;
				CB_ADData.TC1_Converter = 0;
			}
			if (CB_AD.TC2 != null)
			{
				CB_ADData.TC2_Temperature = CB_AD.TC2.Value.TemperatureValue.Celsius;
				CB_ADData.TC2_ScaledValue = CB_AD.TC2.Value.InputValue;
				CB_ADData.TC2_Converter = CB_AD.TC2.ConverterOn;
			}
			else
			{
				CB_ADData.TC2_Temperature = 0;
				CB_ADData.TC2_ScaledValue = 0;
				CB_ADData.TC2_Converter = 0;
			}
			if (CB_AD.CB != null)
			{
				CB_ADData.Amb_Temperature = CB_AD.CB.Value.TemperatureValue.Celsius;
				CB_ADData.Amb_Converter = CB_AD.CB.ConverterOn;
			}
			else
			{
				CB_ADData.Amb_Temperature = 0;
				CB_ADData.Amb_Converter = 0;
			}
			return true;
		}
		public bool ReadSIB_ADConverterValues_105(ref TSIB_ADConvData SIB_ADData)
		{
			JCDAO.SIBADConverterInfo SIB_AD = m_DorleTiaClient.SensorManager.SIBADConverter;
			if(SIB_AD.RTD != null)
			{
				SIB_ADData.Rtd_Temperature   = SIB_AD.RTD.Value.TemperatureValue.Celsius;
				SIB_ADData.Rtd_ScaledValue   = SIB_AD.RTD.Value.InputValue;
				SIB_ADData.Rtd_ConverterOn   = SIB_AD.RTD.ConverterOn;
				SIB_ADData.Rtd_ConverterOff  = SIB_AD.RTD.ConverterOff;
			}
			else
			{
				SIB_ADData.Rtd_Temperature   = 0;
				SIB_ADData.Rtd_ScaledValue   = 0;
				SIB_ADData.Rtd_ConverterOn   = 0;
				SIB_ADData.Rtd_ConverterOff  = 0;
			}
			if(SIB_AD.TC != null)
			{
				SIB_ADData.TC_Temperature    = SIB_AD.TC.Value.TemperatureValue.Celsius;         
				SIB_ADData.TC_ScaledValue    = SIB_AD.TC.Value.InputValue;         
				SIB_ADData.TC_Converter      = SIB_AD.TC.ConverterOn;
			}
			else
			{
				SIB_ADData.TC_Temperature    = 0;         
				SIB_ADData.TC_ScaledValue    = 0;         
				SIB_ADData.TC_Converter      = 0;
			}
			if(SIB_AD.Volt != null)
			{
				SIB_ADData.Volt_Temperature  = SIB_AD.Volt.Value.TemperatureValue.Celsius;        
				SIB_ADData.Volt_ScaledValue  = SIB_AD.Volt.Value.InputValue;        
				SIB_ADData.Volt_Converter    = SIB_AD.Volt.ConverterOn;
			}
			else
			{
				SIB_ADData.Volt_Temperature  = 0;        
				SIB_ADData.Volt_ScaledValue  = 0;        
				SIB_ADData.Volt_Converter    = 0;
			}
			if(SIB_AD.Current != null)
			{
				SIB_ADData.Cur_Temperature   = SIB_AD.Current.Value.TemperatureValue.Celsius;       
				SIB_ADData.Cur_ScaledValue   = SIB_AD.Current.Value.InputValue;       
				SIB_ADData.Cur_Converter     = SIB_AD.Current.ConverterOn;
			}
			else
			{
				SIB_ADData.Cur_Temperature   = 0;       
				SIB_ADData.Cur_ScaledValue   = 0;       
				SIB_ADData.Cur_Converter     = 0;
			}
			if(SIB_AD.CJAmbient != null)
			{
				SIB_ADData.CJ_Temperature    = SIB_AD.CJAmbient.Value.TemperatureValue.Celsius;        
				SIB_ADData.CJ_ScaledValue    = SIB_AD.CJAmbient.Value.InputValue;        
				SIB_ADData.CJ_ConverterOn    = SIB_AD.CJAmbient.ConverterOn;
				SIB_ADData.CJ_ConverterOff   = SIB_AD.CJAmbient.ConverterOff;
			}
			else
			{
				SIB_ADData.CJ_Temperature    = 0;        
				SIB_ADData.CJ_ScaledValue    = 0;        
				SIB_ADData.CJ_ConverterOn    = 0;
				SIB_ADData.CJ_ConverterOff   = 0;
			}
			return true;
		}
		public bool ReadRIB_ADConverterValues_106(ref TRIB_ADConvData RIB_ADData)
		{
			JCDAO.RIBADConverterInfo RIB_AD = m_DorleTiaClient.SensorManager.RIBADConverter;
			if(RIB_AD.XREF != null)
			{
				RIB_ADData.XRef_Temperature    = RIB_AD.XREF.Value.TemperatureValue.Celsius;
				RIB_ADData.XRef_ScaledValue    = RIB_AD.XREF.Value.InputValue;
				RIB_ADData.XRef_ConverterOn    = RIB_AD.XREF.ConverterOn;
				RIB_ADData.XRef_ConverterOff   = RIB_AD.XREF.ConverterOff;
			}
			else
			{
				RIB_ADData.XRef_Temperature    = 0;
				RIB_ADData.XRef_ScaledValue    = 0;
				RIB_ADData.XRef_ConverterOn    = 0;
				RIB_ADData.XRef_ConverterOff   = 0;
			}
			if(RIB_AD.XREF_REF1 != null)
			{
				RIB_ADData.XRef1_RefConverterOn    = RIB_AD.XREF_REF1.ConverterOn;
				RIB_ADData.XRef1_RefConverterOff   = RIB_AD.XREF_REF1.ConverterOff;
			}
			else
			{
				RIB_ADData.XRef1_RefConverterOn    = 0;
				RIB_ADData.XRef1_RefConverterOff   = 0;
			}
			if(RIB_AD.XREF_REF2 != null)
			{
				RIB_ADData.XRef2_RefConverterOn    = RIB_AD.XREF_REF2.ConverterOn;
				RIB_ADData.XRef2_RefConverterOff   = RIB_AD.XREF_REF2.ConverterOff;
			}
			else
			{
				RIB_ADData.XRef2_RefConverterOn    = 0;
				RIB_ADData.XRef2_RefConverterOff   = 0;
			}
			// The difference block needs both XDIFF and its reference converter. If either is
			// missing, all four fields are zeroed.
			if(RIB_AD.XDIFF != null && RIB_AD.XDIFF_REF1 != null)
			{
				RIB_ADData.Diff_Temperature    = RIB_AD.XDIFF.Value.TemperatureValue.Celsius;
				RIB_ADData.Diff_ScaledValue    = RIB_AD.XDIFF.Value.InputValue;
				RIB_ADData.Diff_Converter      = RIB_AD.XDIFF.ConverterOn;
				RIB_ADData.Diff_RefConverter   = RIB_AD.XDIFF_REF1.ConverterOn;
			}
			else
			{
				RIB_ADData.Diff_Temperature    = 0;
				RIB_ADData.Diff_ScaledValue    = 0;
				RIB_ADData.Diff_Converter      = 0;
				RIB_ADData.Diff_RefConverter   = 0;
			}
			return true;
		}
		public int ReadStirrer_110()
		{
			return m_DorleTiaClient.CalibratorManager.StirrerSpeed;
		}
		public bool WriteStirrer_111(int speed)
		{
			// The speed is passed on with no range check, and true is returned unless the device
			// throws.
			m_DorleTiaClient.CalibratorManager.StirrerSpeed = speed;
			return true;
		}
		public bool ReadSilent_112()
		{
			return m_DorleTiaClient.CalibratorManager.SilentMode;
		}
		public bool ActivateSilent_113(bool mode)
		{	
			try{
				// Unlike the other simple setters, this one catches the device exception, logs it
				// and returns false.
				m_DorleTiaClient.CalibratorManager.SilentMode = mode;
				return true;
			}catch (Exception ex)
			{
				DumpException(System.DateTime.Now + "Telegram exit ved exception..");
				DumpException("[ActivateSilent_113] Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
				return false;
			}
		}
		public bool ReadFpscFactors_114(ref TFPSCfactors fpsc)
		{
			// The four regulation factors are read from FPSCRegulationFactors, which is fetched
			// once per factor.
			fpsc.Factor1 = m_DorleTiaClient.CalibratorManager.FPSCRegulationFactors.F1.Value;
			fpsc.Factor2 = m_DorleTiaClient.CalibratorManager.FPSCRegulationFactors.F2.Value;
			fpsc.Factor3 = m_DorleTiaClient.CalibratorManager.FPSCRegulationFactors.F3.Value;
			fpsc.Factor4 = m_DorleTiaClient.CalibratorManager.FPSCRegulationFactors.F4.Value;
			return true;
		}
		public bool WriteFpscFactors_115(TFPSCfactors fpsc)
		{
			FPSCRegulationFactorsInfo temp;
			// Reads the current factors, replaces all four and writes them back.
			temp = m_DorleTiaClient.CalibratorManager.FPSCRegulationFactors;
			temp.F1 = fpsc.Factor1;
			temp.F2 = fpsc.Factor2;
			temp.F3 = fpsc.Factor3;
			temp.F4 = fpsc.Factor4;
			m_DorleTiaClient.CalibratorManager.FPSCRegulationFactors = temp;
			return true;
		}
		public string GetCalInfo()
		{
			// Convert.ToString returns the device info's ToString, or an empty string when
			// CalibratorDevice is null.
			return Convert.ToString(m_DorleTiaClient.CalibratorManager.CalibratorDevice);
		}
		private List<String> ComPortNames(String VID, String PID)
		{
			// The dot in the pattern matches any single character, such as the separator between
			// the VID and PID parts of a key name. Matching is case-insensitive and anchored at
			// the start.
			String pattern = String.Format("^VID_{0}.PID_{1}", VID, PID);
			Regex _rx = new Regex(pattern, RegexOptions.IgnoreCase);
			List<string> comports = new List<string>();
			RegistryKey rk1 = Microsoft.Win32.Registry.LocalMachine;

			// Walks three levels below this key: bus keys, device keys whose names match the
			// pattern, and their instance keys. PortName is read under each instance's Device
			// Parameters key. A missing Device Parameters key throws, which the callers catch; a
			// missing PortName adds null to the list.
			RegistryKey rk2 = rk1.OpenSubKey ("SYSTEM\\CurrentControlSet\\Enum");

			foreach(String s3 in rk2.GetSubKeyNames()){

				RegistryKey rk3 = rk2.OpenSubKey(s3);

				foreach(String s in rk3.GetSubKeyNames()){
					if(_rx.Match(s).Success){
						RegistryKey rk4 = rk3.OpenSubKey(s);
						foreach(String s2 in rk4.GetSubKeyNames()){
							RegistryKey rk5 = rk4.OpenSubKey(s2);
							RegistryKey rk6 = rk5.OpenSubKey("Device Parameters");
							// Names are kept as stored, for example COM3. The caller compares them
							// with "COM" followed by the number it parses.
							comports.Add((string) rk6.GetValue("PortName"));
							rk6.Close();
							rk5.Close();
						}
						rk4.Close();
					}
				}
				rk3.Close();
			}
			rk2.Close();
			return comports;
		}
		public bool emerg_BuildUsbDeviceList_400() 
		{
			try 
			{
				// Builds three lists of port names from fixed VID and PID pairs. A port is tagged
				// RTC, ASC400 or CTC, checked in that order, and a port found in none of the lists
				// is tagged Serial.
				var rtcDevCOMList = ComPortNames("1FA2", "0064");
				var Asc400DevCOMList = ComPortNames("1FA2", "2400");
				var ctcDevCOMList = ComPortNames("1FA2", "0065");
				var dList = new List<ComObj>();
				string[] lPortList = System.IO.Ports.SerialPort.GetPortNames();
				foreach (var port in lPortList)
				{
					ComObj temp = new ComObj();
					string comNo = string.Empty;
					int StartPos = -1;
					// Finds the first digit in the name and counts every digit after it: "COM12"
					// gives StartPos 3 and NumWidth 2, so comNo is "12". A name with no digit
					// leaves StartPos at -1, Substring throws, and the method returns false.
					int NumWidth = 1;
					int iPos = 0;
					foreach (char ch in port)
					{
						if (Char.IsNumber(ch))
						{
							if (StartPos == -1)
							{
								StartPos = iPos;
							}
							else 
								NumWidth++;
						}
						iPos++;
					}
					comNo = port.Substring(StartPos,NumWidth);
					temp.PortNo = int.Parse(comNo);
					if (rtcDevCOMList.Contains("COM" + comNo))
					{
						temp.PortNameID = "RTC";
					}
					else if (Asc400DevCOMList.Contains("COM" + comNo))
					{
						temp.PortNameID = "ASC400";
					}
					else if (ctcDevCOMList.Contains("COM" + comNo))
					{
						temp.PortNameID = "CTC";
					}
					else
					{
						temp.PortNameID = "Serial";
					}
					temp.DeviceListName = port;
					dList.Add(temp);
				}
				{
					XmlSerializer sz = new XmlSerializer(typeof(List<ComObj>));
					// The list is written to UsbDevList.xml in the application's base directory,
					// replacing the file. Each ComObj holds the port number, the tag and the full
					// port name.
					TextWriter tw = new StreamWriter(System.AppDomain.CurrentDomain.BaseDirectory + "UsbDevList.xml");
					sz.Serialize(tw,dList);
					tw.Close();
				}
				return true;
			}
			catch (Exception ex)
			{
				DumpException("[ZalmerioInterfaceClient] Constructor Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
				return false;
			}
		}
		/// <summary>
		/// Lists serial ports through WMI Win32_SerialPort and tags each by its display name. Any
		/// exception falls back to emerg_BuildUsbDeviceList_400, which works from registry hardware
		/// ids. Only when that also fails is the first error logged and false returned.
		/// </summary>
		public bool BuildUsbDeviceList_400() 
		{
			try 
			{
				List<ComObj> devList = new List<ComObj>();
				ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_SerialPort");
				ManagementObjectCollection collection = searcher.Get();

				foreach (ManagementObject obj in collection)
				{
					ComObj comObj = new ComObj();
					string devNameString = obj["Name"].ToString();
					int sl = devNameString.Length;
					string COMString = string.Empty;

					int ComSubStringPos =  devNameString.IndexOf("(COM");
					// If "(COM" is not in the name, IndexOf returns -1 and Substring throws, which
					// sends the whole listing to the fallback.
					COMString = devNameString.Substring(ComSubStringPos, sl-ComSubStringPos);
				
					// Splitting on runs of non-digits can leave empty strings, and the first
					// non-empty piece is taken as the port number. "(COM3)-2" gives 3, and the
					// trailing 2 is ignored.
					string[] s5 = System.Text.RegularExpressions.Regex.Split(COMString , @"\D+");
					int comNo = 0;
					
					foreach (string itm in s5)
					{
						if (!String.IsNullOrEmpty(itm)) 
						{
							comNo = int.Parse(itm);
							break;
						}
					}
					// Entries without a positive port number are left out of the list.
					if (comNo > 0) 
					{
						comObj.PortNo = comNo;
						// "ZALMERIO Temperature Calibration(COM3)-2";
						// "CTC" is tested before "ZALMERIO Temperature", so a name containing both
						// is tagged CTC.
						if (devNameString.Contains("CTC"))
						{
							comObj.PortNameID = "CTC";
						}
						else if (devNameString.Contains("ZALMERIO Temperature"))
						{
							comObj.PortNameID = "RTC";
						}
						else if (devNameString.Contains("Signal Calibrator"))
						{
							comObj.PortNameID = "ASC400";
						}
						else 
						{
							comObj.PortNameID = "Serial";
						}
						// DeviceListName keeps the full WMI name, not just the COM part.
						comObj.DeviceListName = obj["Name"].ToString();
						devList.Add(comObj);
					}
				}
				// Update port name info
				XmlSerializer sz = new XmlSerializer(typeof(List<ComObj>));
				// Uses the same output file and format as the registry-based fallback, so readers
				// of UsbDevList.xml get one layout either way.
				TextWriter tw = new StreamWriter(System.AppDomain.CurrentDomain.BaseDirectory + "UsbDevList.xml");
				sz.Serialize(tw,devList);
				tw.Close();
				return true;
			}
			catch (Exception ex)
			{
				if (emerg_BuildUsbDeviceList_400()) 
				{
					return true;
				}
				DumpException("[ZalmerioInterfaceClient] Constructor Exception raised: "+ex.ToString()+"\r\n"+ex.StackTrace+"\r\n"+(ex.InnerException != null ? ex.InnerException.Message : ""));
				return false;
			}
		}
	}
}
