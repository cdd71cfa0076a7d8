using System;
using System.Runtime.InteropServices;
using RemObjects.Hydra.CrossPlatform;

namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// The fixed Guid identifies this interface across the Hydra boundary, so changing it breaks the
  /// binding between host and plugin.
  /// </summary>
  [Guid("CA452959-FAB0-4a17-8827-7C033A7A1264")]
  public interface IZalmerioInterface : IDisposable, IHYCrossPlatformInterface
  {
    bool Open();										      // Opens communication port with device
    void Close();										      // Closes communication port with device
    void Test();                                      //test method

    /// <summary>
    /// The date is passed by ref and rewritten in place, so callers must read the converted value
    /// back from the same variable.
    /// </summary>
    void ConvrtFromUtc(ref TCalDate Wo_Date);			  	// Converts UTC date and time according to device time zone
    /// <summary>
    /// On is the only input; info is filled in by the call and read back afterwards.
    /// </summary>
    void Logon_1(bool On, ref TCalibInfo info);			// Sends log on/off info to device, receive laboratory info and device specification
    int Remote_2(bool Change, int NewMode);				    // Switches device between remote and local mode
    TReadings ReadInput_3();							            // Gets all process data from device
    double SetSetTemperature_4(double NewSet);	  // Sets new setpoint value to device
    double GetSetTemperature();                    // Gets actual setpoint

    /// <summary>
    /// CoefType selects which coefficient set is returned; the result has fields for RTD, TC1 and
    /// TC2 sets.
    /// </summary>
    TCalCoef ReadCalibCoef(byte CoefType);				  // Reads calibration coefficients for entire device (RTD, TC1, TC2)
    bool WriteCalibCoef(TCalCoef Coef);                 // Sends calibration coefficients to device
    TPidParms ReadPidParms(byte PidType);				  // Reads PID parameters of device (Primary, TC1, TC2)
    bool WritePidPars(TPidParms Parms);                 // Sends new PID parameters to device
    string WriteSerialNo_9(string Sn);				      // Sets device serial number
    
    /// <summary>
    /// Ref-returning reads like this one report success through the bool and deliver their data in
    /// the ref argument.
    /// </summary>
    bool GetCalibrationDates_10(ref TAllCaldates CalDates); // Gets all calibration dates from device
    bool WriteCalibrationDate_12(TCalDate CalDate);     // Sets next calibration date
    
    TUnitResolution ReadTempUnitRes_13();				  // Gets device resolution information for different temperature units
    /// <summary>
    /// The return value reports whether the unit changed, not whether the write succeeded.
    /// </summary>
    bool SetTempUnit_14(int TempUnit);                  // Sets new temperature unit for device, returns true if old unit is different 
    bool WriteResolutions_15(TUnitResolution Res);      // Sets new resolution for one unit temperature of device
    
    bool ReadMinMaxTemp_17(ref TMinMaxTemperatures MinMax); // Gets minimum and maximum setpoint temperature in current unit
    bool WriteMinMaxTemp_18(TMinMaxTemperatures MinMax);    // Sets minimum and maximum setpoint temperature in current unit
    
    double ReadSlopeRate_19();							              // Gets new speed of setpoint change
    bool WriteSlopeRate_20(double NewSlope);			      	// Sets new speed of setpoint change
    
    bool ReadStabiliy_21(ref TStability StabDef);           // Gets stability timing and action parameters
    bool WriteStability_22(TStability StabDef);             // Sets new stability timing and action parameters
    
    bool FactoryDefaults(ref TMinMaxTemperatures MinMax);   // Sets device to factory defaults
    
    TRegulatorStatus ReadRegulators_30(byte RegVarType); // Send regulator status request and returns reply from device
    bool ReadPIDDebugParms_31(ref TPIDDebugParms PidDebugParms); // Read contents of TReadPidDebugParms structure
    bool GetReadWorkOrder_33(string XmlPath);           // Reads results of automatic calibration
	/// <summary>
	/// The work order file at XmlPath is sent and started immediately, so there is no separate
	/// start command.
	/// </summary>
	bool AddReadWorkOrder_34(string XmlPath);			// Sends new work order from "xmlPath" to device and requests immediate start
	bool DeleteWorkOrder_35(Guid WoId);				    // Deletes work order file sent by "AddReadWorkOrder_34"
	bool DeleteWorkOrderResults_36(Guid WoId, int Indx);// Deletes work order results which were sent to pc
    
    bool ReadClockDate_38(ref TCalDate SystemDate);     // Gets system clock date
    bool WriteClockDate_39(TCalDate SetDate);           // Sets system clock date
    
    bool ReadTempConversion_50(ref TInputConversion ConvData); // Reads unit conversion for secondary input
    bool WriteTempConversion_51(TInputConversion ConvData);    // Writes unit conversion for secondary input
    bool ReadCJ_52(ref TColdJunction CJData);                  // Gets cold junction configuration data
    bool WriteCJ_53(TColdJunction CJData);                     // Sets cold junction configuration data
    bool ReadSutConfiguration_54(ref TSutConfig obj);          // Gets secondary input configuration
    bool WriteSutConfiguration_55(TSutConfig obj);             // Sets secondary input configuration
    /// <summary>
    /// The read and write for reference type share the suffix 57, unlike the other read/write
    /// pairs, which use consecutive numbers.
    /// </summary>
    TRefSensType ReadRefSensType_57();                         // Gets values of 4 integer representing 4 boolean properties
    bool WriteRefSensType_57(TRefSensType RSens);           // Sets values of 4 integer representing 4 boolean properties
    
    bool GetXRefXDiffStatus_60(ref TStatusXRefXDiff XStatus); // Reads status of secondary input, reference input, difference input and serial numbers
    /// <summary>
    /// Both the XRef and XDiff reads return void, so a failure cannot be told apart from unchanged
    /// ref data.
    /// </summary>
    void ReadXRefCoef_62(ref TTedsData XRef);                 // Reads X ref coefficients
    bool WriteXRefCoef_63(TTedsData XRef);                    // Writes X ref coefficients
    void ReadXDiffCoef_64(ref TTedsData XDif);                // Reads X diff coefficients
    bool WriteXDiffCoef_65(TTedsData XDif);                   // Writes X diff coefficients

    TInputAdjustment ReadSensorAdj_68(byte InpSelect);        // Reads conversion table data
    /// <summary>
    /// InpSelect is an int here but a byte in the matching read.
    /// </summary>
    bool WriteSensorAdj_69(int InpSelect, double ACoef, double BCoef); // Writes conversion table data

    TInternReadData ReadInternData_70(byte IntDataSelect);    // Gets secondary input value in other units
    double ReadCJInputAdjustment_78();                        // Gets cold junction compensation
    bool WriteCJInputAdjustment_79(double CJAdjust);          // Sets cold junction compensation

    byte ReadFrequency_93();                                  // Gets power grid frequency code
    bool WriteFrequency_94(TFrequency Freq);                  // Sets power grid frequency code
    uint ReadCountry_95();                                    // Get country language code
    bool WriteCountry_96(TLanguage Lang);                     // Sets country language code
    uint ReadSensorCode_97();                                 // Gets secondary input type code
    bool WriteSensorCode_98(TSensCode SensCode);              // Sets secondary input type code
    
    double ReadTSPidParm_100();                               // Gets time shift coefficient
    bool WriteTSPidParm_101(double TS);                       // Sets time shift coefficient
    
    bool ReadCB_ADConverterValues_104(ref TCB_AdConvData ADData);   // Reads CB temperature related analog converter values
    bool ReadSIB_ADConverterValues_105(ref TSIB_ADConvData SIB_ADData); // Reads SIB temperature related analog converter values
    bool ReadRIB_ADConverterValues_106(ref TRIB_ADConvData RIB_ADData); // Reads RIB temperature related analog converter values
    
    int ReadStirrer_110();                                    // Gets stirrer speed percentage
    bool WriteStirrer_111(int speed);                         // Sets stirrer speed percentage
    bool ReadSilent_112();                                    // Gets silent mode status
    bool ActivateSilent_113(bool mode);                       // Sets silent mode status
    bool ReadFpscFactors_114(ref TFPSCfactors fpsc);          // Reads FPSC factors
    bool WriteFpscFactors_115(TFPSCfactors fpsc);             // Writes FPSC factors
	
	TXREFReadings ReadXRefValues_300();                       // Reads data for XRef Temperature measurement test screen
	bool UpdateSysCalibData_301(bool coef, TTedsData SysCal); // Updates System Calibration data of device
	bool BuildUsbDeviceList_400();                            // Looks for connected Usb devices
	/// <summary>
	/// Alternative to the device list build above, provided for Mono.
	/// </summary>
	bool emerg_BuildUsbDeviceList_400();                      // Looks for connected Usb devices - emergency emulation for mono
	
	string MapTempUnitToStr(byte Tunit);                      // Maps temperature unit code to string
	string GetCalInfo();                                      // Gets calibration info from device
	double GetInput();                                        // Gets actual secondary input value
	
	void DumpException(string Ermsg);                         // Writes exception messages to logfile
  }
}
