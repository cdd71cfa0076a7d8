/*
 * Drives each host job of ZalmerioInterfaceClient from end to end. A test calls a plug-in method,
 * the call reaches the engine held by CalibratorFixture over TCP, and the test then checks either
 * the plug-in's return value or the engine's state through m_Calibrator.Engine. All tests in the
 * Calibrator collection share one fixture, so device state carries over from test to test. Tests
 * that change the model, state, unit or limits put them back, often in a finally block. Refused
 * calls show up as -99999 for numbers, false for writes and -1 for Remote_2, and several jobs
 * convert units between the host and the device.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Cyrivik.Syrevo.Communication;
using Cyrivik.Syrevo.Communication.JCDAO;
using ElviRel;
using Xunit;

namespace Cyrivik.Tests
{
    /// <summary>
    /// The plug-in's jobs as a host runs them: ZalmerioInterfaceClient against the calibrator
    /// stand-in over TCP.
    /// </summary>
    [Collection("Calibrator")]
    public class PluginTests
    {
        /// <summary>
        /// Shared with every other test in the collection, so changes made through Engine outlive
        /// this test unless they are undone.
        /// </summary>
        private readonly CalibratorFixture m_Calibrator;
        /// <summary>
        /// Taken from the fixture rather than built here, so every test talks to the same connected
        /// client.
        /// </summary>
        private readonly ZalmerioInterfaceClient m_Plugin;

        public PluginTests(CalibratorFixture calibrator)
        {
            m_Calibrator = calibrator;
            m_Plugin = calibrator.Plugin;
        }

        [Fact]
        public void ModuleControllerRegistersItsImageLists()
        {
            // Needs no device: it only checks that both image lists come up at 16 pixels, and
            // disposing the controller releases them.
            using (var controller = new TheModuleController())
            {
                Assert.Equal(16, controller.SmallImages.ImageSize.Width);
                Assert.Equal(16, controller.LargeImages.ImageSize.Height);
            }
        }

        [Fact]
        public void LogonReadsTheDeviceInfo()
        {
            var info = new TCalibInfo();
            // Logon_1 fills the ref struct. The expected serial is read from the engine because
            // SerialNumberIsWritten may already have replaced it.
            m_Plugin.Logon_1(true, ref info);
            Assert.True(info.InfoValid);
            Assert.Equal(m_Calibrator.Engine.Calibrator.SerialNumber, info.DeviceSerial);
            Assert.Equal(4125, info.DeviceType);
            Assert.Equal(542, info.ProtocolVersion);
            Assert.Equal(30005, info.CBVersion);
            // -25 and 250 are the factory limits. They refuse the 900 set point later and are what
            // FactoryDefaults hands back.
            Assert.Equal(-25, info.FactoryMinTemp, 6);
            Assert.Equal(250, info.FactoryMaxTemp, 6);
            Assert.True(info.HasFPSC);
            // The same calibration date shows up as the year 2012 in Caldate when the calibration
            // dates are read.
            Assert.Equal("2012-01-01", info.Calibrated);
        }

        [Fact]
        public void LogonOfAModelOutsideTheRangeLeavesTheInfoInvalid()
        {
            // This changes the engine model for every later test too, hence the finally block that
            // restores 4125, the type the logon test expects.
            m_Calibrator.Engine.Calibrator.ModelId = 6000;
            try
            {
                var info = new TCalibInfo();
                m_Plugin.Logon_1(true, ref info);
                Assert.Equal(6000, info.DeviceType);
                // The type still comes through, but the model 6000 is refused, so InfoValid stays
                // false.
                Assert.False(info.InfoValid);
            }
            finally
            {
                m_Calibrator.Engine.Calibrator.ModelId = 4125;
            }
        }

        [Fact]
        public void RemoteLogsOnAndOffAndRefusesWhenNotIdle()
        {
            // A second argument of 1 logs on and 0 logs off, and both return 1 on success.
            Assert.Equal(1, m_Plugin.Remote_2(true, 1));
            Assert.True(m_Calibrator.Engine.Access.IsLoggedOn);
            Assert.Equal(1, m_Plugin.Remote_2(true, 0));
            Assert.False(m_Calibrator.Engine.Access.IsLoggedOn);
            m_Calibrator.Engine.Calibrator.CalibratorMode.CalibratorState = CalibratorStateType.Calibration;
            try
            {
                // While the device is in the Calibration state, a logon is refused with -1 and
                // access stays logged off.
                Assert.Equal(-1, m_Plugin.Remote_2(true, 1));
                Assert.False(m_Calibrator.Engine.Access.IsLoggedOn);
            }
            finally
            {
                // Restores Idle so that later remote calls are not refused.
                m_Calibrator.Engine.Calibrator.CalibratorMode.CalibratorState = CalibratorStateType.Idle;
            }
            // A call with false as the first argument also returns 1.
            Assert.Equal(1, m_Plugin.Remote_2(false, 0));
        }

        [Fact]
        public void ReadingsFollowTheSetPoint()
        {
            // SetSetTemperature_4 returns the set point the device accepted, here the requested
            // 40.
            Assert.Equal(40, m_Plugin.SetSetTemperature_4(40), 6);
            var r = m_Plugin.ReadInput_3();
            Assert.Equal(40, r.SetValue, 6);
            // With the engine at rest, the internal and external references both read exactly the
            // set point.
            Assert.Equal(40, r.IRefValue, 6);
            Assert.Equal(40, r.XRefValue, 6);
            var x = m_Plugin.ReadXRefValues_300();
            Assert.Equal(40, x.SFT_Temp, 6);
            // The expected resistance is R0 = 100 ohm times (1 + A·t + B·t²), with t = 40 and t² =
            // 1600: 100 × (1 + 0.156332 − 0.000924) = 115.5408 ohm.
            Assert.Equal(100 * (1 + 3.9083e-3 * 40 - 5.775e-7 * 1600), x.SFT_Ohm, 6);
        }

        [Fact]
        public void ReadingsAreRefusedOutsideRemoteMode()
        {
            // OutsideRemoteMode runs the checks with the device out of remote mode. Every read
            // then returns the -99999 sentinel instead of a value.
            m_Calibrator.OutsideRemoteMode(() =>
            {
                Assert.Equal(-99999, m_Plugin.ReadInput_3().SetValue);
                Assert.Equal(-99999, m_Plugin.ReadXRefValues_300().SFT_Temp);
                Assert.Equal(-99999, m_Plugin.GetSetTemperature());
            });
        }

        [Fact]
        public void SetPointIsWrittenAndReadBackWithinTheLimits()
        {
            Assert.Equal(55.5, m_Plugin.SetSetTemperature_4(55.5), 6);
            Assert.Equal(55.5, m_Plugin.GetSetTemperature(), 6);
            // 900 is above the factory maximum of 250, so the write returns -99999 and the
            // previous set point of 55.5 stays in force.
            Assert.Equal(-99999, m_Plugin.SetSetTemperature_4(900));
            Assert.Equal(55.5, m_Plugin.GetSetTemperature(), 6);
        }

        [Fact]
        public void CalibrationCoefficientsAreWrittenPerSet()
        {
            // CoefSelect picks the coefficient set, and set 1 takes TC1A to TC1C.
            Assert.True(m_Plugin.WriteCalibCoef(new TCalCoef { CoefSelect = 1, TC1A = 0.5, TC1B = 1.01, TC1C = -0.002 }));
            var coef = m_Plugin.ReadCalibCoef(1);
            Assert.Equal(new[] { 0.5, 1.01, -0.002 }, new[] { coef.TC1A, coef.TC1B, coef.TC1C });
            // CoefR0 is never written here, yet it reads back as 100.
            Assert.Equal(100, coef.CoefR0, 6);
            // Set 3 is refused, and so is any write outside remote mode, even to set 1.
            Assert.False(m_Plugin.WriteCalibCoef(new TCalCoef { CoefSelect = 3 }));
            m_Calibrator.OutsideRemoteMode(() => Assert.False(m_Plugin.WriteCalibCoef(new TCalCoef { CoefSelect = 1 })));
        }

        [Fact]
        public void PidLoopsAreWrittenAndReadBySelector()
        {
            var parms = new TPidParms { PIDSelect = 4, AL = 2, TI = 120, TD = 12, K = 7, RS = 1, PA = 0.1, PB = 0.2, PC = 0.3 };
            Assert.True(m_Plugin.WritePidPars(parms));
            var read = m_Plugin.ReadPidParms(4);
            Assert.Equal(parms.TI, read.TI);
            Assert.Equal(parms.PC, read.PC);
            // The engine's primary loop keeps K = 5, so selector 4 writes a loop other than the
            // primary one.
            Assert.Equal(5, m_Calibrator.Engine.Calibrator.PIDLoopParameters.Primary.K.Value);
            // Selector 6 is out of range: reads give AL = -99999 and writes fail.
            Assert.Equal(-99999, m_Plugin.ReadPidParms(6).AL);
            Assert.False(m_Plugin.WritePidPars(new TPidParms { PIDSelect = 6 }));
            // The TS parameter is a single value with its own pair of jobs, and it reads back
            // unchanged.
            Assert.True(m_Plugin.WriteTSPidParm_101(0.75));
            Assert.Equal(0.75, m_Plugin.ReadTSPidParm_100());
        }

        [Fact]
        public void SerialNumberIsWritten()
        {
            // The job echoes the serial it wrote, and the engine keeps that serial for all later
            // tests.
            Assert.Equal("SN-4711", m_Plugin.WriteSerialNo_9("SN-4711"));
            Assert.Equal("SN-4711", m_Calibrator.Engine.Calibrator.SerialNumber);
        }

        [Fact]
        public void CalibrationDatesAreWrittenByType()
        {
            // DateType 1 is stored in the Ribdate of the date set.
            Assert.True(m_Plugin.WriteCalibrationDate_12(new TCalDate { DateType = 1, year = 2025, month = 6, day = 30, Hour = 8, Minute = 15 }));
            var dates = new TAllCaldates();
            Assert.True(m_Plugin.GetCalibrationDates_10(ref dates));
            Assert.Equal(new[] { 2025, 6, 30 }, new[] { dates.Ribdate.year, dates.Ribdate.month, dates.Ribdate.day });
            // Caldate is untouched and still shows the 2012 date.
            Assert.Equal(2012, dates.Caldate.year);
            // DateType 3 is refused.
            Assert.False(m_Plugin.WriteCalibrationDate_12(new TCalDate { DateType = 3, year = 2025, month = 1, day = 1 }));
        }

        [Fact]
        public void UnitAndResolutionsAreWritten()
        {
            // Unit code 1 is Fahrenheit on the engine and maps to the text FAR.
            Assert.True(m_Plugin.SetTempUnit_14(1));
            Assert.Equal(TemperatureUnitType.Fahrenheit, m_Calibrator.Engine.Calibrator.TemperatureUnit);
            Assert.True(m_Plugin.WriteResolutions_15(new TUnitResolution { SetDecimals = 1, ReadDecimals = 2, TrueDecimals = 3, DutDecimals = 4 }));
            var res = m_Plugin.ReadTempUnitRes_13();
            // TempUnit comes first, followed by the four decimal counts in the order they were
            // written.
            Assert.Equal(new[] { 1, 1, 2, 3, 4 }, new[] { res.TempUnit, res.SetDecimals, res.ReadDecimals, res.TrueDecimals, res.DutDecimals });
            Assert.Equal("FAR", m_Plugin.MapTempUnitToStr((byte)res.TempUnit));
            // Returns to unit 0 so that later tests read and write in the default unit.
            m_Plugin.SetTempUnit_14(0);
        }

        [Fact]
        public void UserLimitsAreWrittenAndFactoryLimitsRead()
        {
            // Writes user limits that lie inside the factory range of -25 to 250.
            Assert.True(m_Plugin.WriteMinMaxTemp_18(new TMinMaxTemperatures { User_MinTemp = -10, User_MaxTemp = 200 }));
            var limits = new TMinMaxTemperatures();
            Assert.True(m_Plugin.ReadMinMaxTemp_17(ref limits));
            Assert.Equal(-10, limits.User_MinTemp, 6);
            Assert.Equal(200, limits.User_MaxTemp, 6);
            // FactoryDefaults overwrites the ref struct, putting the factory limits -25 and 250
            // into the user fields.
            Assert.True(m_Plugin.FactoryDefaults(ref limits));
            Assert.Equal(-25, limits.User_MinTemp, 6);
            Assert.Equal(250, limits.User_MaxTemp, 6);
            // Writes those factory values back as user limits, so later set points are judged
            // against the full range.
            m_Plugin.WriteMinMaxTemp_18(limits);
        }

        [Fact]
        public void SlopeRateIsWritten()
        {
            Assert.True(m_Plugin.WriteSlopeRate_20(2.5));
            Assert.Equal(2.5, m_Plugin.ReadSlopeRate_19(), 6);
        }

        [Fact]
        public void StabilityIsMinutesOnTheHostAndSecondsOnTheDevice()
        {
            // Times are passed in minutes, while the tolerances and the DUT flag are passed
            // unchanged.
            Assert.True(m_Plugin.WriteStability_22(new TStability { DUT_Time = 3, DUT_Tol = 0.2, Dut_Active = true, XRef_Time = 4, XRef_Tol = 0.05, IRef_Time = 5, IRef_Tol = 0.1, IRef_ExtTime = 6 }));
            var device = m_Calibrator.Engine.Sensors.StabilitySetup;
            // The device keeps seconds: a DUT_Time of 3 minutes becomes 180 s, and an IRef_ExtTime
            // of 6 minutes becomes 360 s.
            Assert.Equal(180, device.SENSORStabilityTime.Value);
            Assert.Equal(360, device.IREFExtendedStabilityTime.Value);
            var read = new TStability();
            // Reading divides by 60 again, so the minutes come back as whole numbers.
            Assert.True(m_Plugin.ReadStabiliy_21(ref read));
            Assert.Equal(new[] { 3, 4, 5, 6 }, new[] { read.DUT_Time, read.XRef_Time, read.IRef_Time, read.IRef_ExtTime });
            Assert.Equal(0.2, read.DUT_Tol, 6);
            Assert.True(read.Dut_Active);
        }

        [Fact]
        public void RegulatorsAreReadPerLoop()
        {
            // Loops 0 and 4 both follow the set point of 60, one checked on its set value and the
            // other on its reading.
            m_Plugin.SetSetTemperature_4(60);
            Assert.Equal(60, m_Plugin.ReadRegulators_30(0).RegVar_Set, 6);
            Assert.Equal(60, m_Plugin.ReadRegulators_30(4).RegVar_Read, 6);
            // The unknown loop number 9 gives an all-zero reply rather than the -99999 sentinel.
            Assert.Equal(0, m_Plugin.ReadRegulators_30(9).RegVar_Set);
            var debug = new TPIDDebugParms();
            Assert.True(m_Plugin.ReadPIDDebugParms_31(ref debug));
            Assert.Equal(60, debug.Prim.RegVar_Set, 6);
            // The primary loop drives a positive output percentage toward the set point.
            Assert.True(debug.Prim.RegVar_OutPerc > 0);
        }

        [Fact]
        public void WorkOrdersGoFromAFileToTheDeviceAndBack()
        {
            var id = Guid.NewGuid();
            // Two temporary files: one holds the order to add, and the other receives the device's
            // orders.
            var add = Path.GetTempFileName();
            var read = Path.GetTempFileName();
            // A single WorkOrderInfo is serialized here, while GetReadWorkOrder_33 writes an
            // array, hence the two serializer types.
            using (var writer = new StreamWriter(add))
                new XmlSerializer(typeof(WorkOrderInfo)).Serialize(writer, new WorkOrderInfo { UniqueID = id, ID = "WO-1", NameOfCompany = "Lab" });
            Assert.True(m_Plugin.AddReadWorkOrder_34(add));
            Assert.True(m_Plugin.GetReadWorkOrder_33(read));
            WorkOrderInfo[] orders;
            using (var reader = new StreamReader(read))
                orders = (WorkOrderInfo[])new XmlSerializer(typeof(WorkOrderInfo[])).Deserialize(reader);
            Assert.Contains(orders, o => o.UniqueID == id && o.ID == "WO-1");
            // The results go first, with -1 as the second argument, and then the order itself.
            // Afterwards the engine's list no longer holds the id.
            Assert.True(m_Plugin.DeleteWorkOrderResults_36(id, -1));
            Assert.True(m_Plugin.DeleteWorkOrder_35(id));
            Assert.DoesNotContain(m_Calibrator.Engine.Test.Workorders, o => o.UniqueID == id);
            // A path that does not exist makes the add fail.
            Assert.False(m_Plugin.AddReadWorkOrder_34(add + ".missing"));
        }

        [Fact]
        public void ClockIsWrittenInLocalTimeAndKeptAcrossUtc()
        {
            // The fields are given in local time and read back unchanged.
            var date = new TCalDate { year = 2026, month = 3, day = 29, Hour = 14, Minute = 45 };
            Assert.True(m_Plugin.WriteClockDate_39(date));
            var read = new TCalDate();
            Assert.True(m_Plugin.ReadClockDate_38(ref read));
            Assert.Equal(new[] { 2026, 3, 29, 14, 45 }, new[] { read.year, read.month, read.day, read.Hour, read.Minute });
            var utc = new DateTime(2026, 3, 29, 14, 45, 0);
            // ConvrtFromUtc takes the fields as UTC and rewrites them in local time, so the hour
            // matches what DateTime.ToLocalTime gives. In a zone one hour ahead of UTC, 14 becomes
            // 15.
            m_Plugin.ConvrtFromUtc(ref date);
            Assert.Equal(utc.ToLocalTime().Hour, date.Hour);
        }

        [Fact]
        public void CurrentConversionIsMilliampereOnTheHostAndAmpereOnTheDevice()
        {
            // IUnit 2 is a milliampere input, where 4 to 20 mA spans -20 to 180 degrees.
            Assert.True(m_Plugin.WriteTempConversion_51(new TInputConversion { IUnit = 2, InputMinTemp = -20, InputMaxTemp = 180, InputMinInput = 4, InputMaxInput = 20 }));
            // The device holds amperes, so 20 mA is stored as 0.02.
            Assert.Equal(0.02, m_Calibrator.Engine.Sensors.SibCurrentPort.Conversion.HighInput.Value, 9);
            // The read starts from IUnit 2 and returns the values in milliamperes again, with
            // InputType set to mA.
            var conv = new TInputConversion { IUnit = 2 };
            Assert.True(m_Plugin.ReadTempConversion_50(ref conv));
            Assert.Equal(4, conv.InputMinInput, 6);
            Assert.Equal(180, conv.InputMaxTemp, 6);
            Assert.Equal("mA", conv.InputType);
            // IUnit 3 is refused.
            Assert.False(m_Plugin.WriteTempConversion_51(new TInputConversion { IUnit = 3 }));
        }

        [Fact]
        public void SutThermocoupleConfigurationIsWritten()
        {
            // InputTyp 5 with the name K switches the engine's SIB port to a thermocouple.
            Assert.True(m_Plugin.WriteSutConfiguration_55(new TSutConfig { InputTyp = 5, InputName = "K", ConvrtToTemp = true, CJMode = 1, CJComp = 20 }));
            Assert.Equal(SensorType.TC, m_Calibrator.Engine.Sensors.SibPort);
            var sut = new TSutConfig();
            Assert.True(m_Plugin.ReadSutConfiguration_54(ref sut));
            Assert.Equal(5, sut.InputTyp);
            Assert.Equal("K", sut.InputName);
            Assert.Equal(1, sut.CJMode);
            Assert.Equal(20, sut.CJComp, 6);
            Assert.True(sut.ConvrtToTemp);
            // With ConvrtToTemp set, the SUT input reads as the current set point.
            Assert.Equal(m_Plugin.GetSetTemperature(), m_Plugin.GetInput(), 6);
        }

        [Fact]
        public void ReferenceFlagsAreWritten()
        {
            var flags = new TRefSensType { UseExtReference = true, SetFollowsTrue = false, SetFollowsDiff = true, CnvrtReftoTemp = false };
            Assert.True(m_Plugin.WriteRefSensType_57(flags));
            // The four flags read back equal to the ones written.
            Assert.Equal(flags, m_Plugin.ReadRefSensType_57());
        }

        /// <summary>
        /// Builds one TEDS record with both the Callendar-Van Dusen and the ITS-90 coefficients
        /// filled, and coefType chooses which family the device stores.
        /// </summary>
        private static TTedsData Teds(byte coefType)
        {
            return new TTedsData
            {
                ManufacturerId = 17, ModelNumber = 3, VersionNumber = 2, SerialNumberExtended = "XR-100", CoefType = coefType,
                Sens_MinTemp = -50, Sens_MaxTemp = 420, Sens_CalInitials = "AB", CalDate_year = 2024, CalDate_month = 5, CalDate_day = 6,
                Sens_CalPeriod = 365, MaxExcitation = 0.005, Excitation = 0.001, CVD_R0 = 100.02f, CVD_A = 3.9e-3f, CVD_B = -5.8e-7f, CVD_C = -4.2e-12f,
                ITS90_RTPW = 25.5f, ITS90_AHR = 1e-4f, ITS90_BHR = 2e-5f, ITS90_ALR = 3e-4f, ITS90_BLR = 4e-5f, ITS90_WHR = 1.1f
            };
        }

        [Fact]
        public void XRefTedsIsWrittenWithCallendarVanDusenOrIts90()
        {
            // CoefType 0 stores the Callendar-Van Dusen set together with the excitation values
            // and the calibration date.
            Assert.True(m_Plugin.WriteXRefCoef_63(Teds(0)));
            var read = new TTedsData();
            m_Plugin.ReadXRefCoef_62(ref read);
            Assert.Equal("XR-100", read.SerialNumberExtended);
            Assert.Equal(0, read.CoefType);
            Assert.Equal(100.02f, read.CVD_R0);
            Assert.Equal(2024, read.CalDate_year);
            Assert.Equal(0.005, read.MaxExcitation);
            Assert.Equal(0.001, read.Excitation);
            var status = new TStatusXRefXDiff { XRefStatus = 1 };
            Assert.True(m_Plugin.GetXRefXDiffStatus_60(ref status));
            Assert.Equal(1, status.XRefStatus);
            // The status reports an XRefCoefType of 1 for a set written with CoefType 0, so the
            // two numberings differ.
            Assert.Equal(1, status.XRefCoefType);
            Assert.Equal("XR-100", status.RefSerialNo);

            Assert.True(m_Plugin.WriteXRefCoef_63(Teds(1)));
            m_Plugin.ReadXRefCoef_62(ref read);
            Assert.Equal(1, read.CoefType);
            Assert.Equal(25.5f, read.ITS90_RTPW);
            Assert.Equal(1.1f, read.ITS90_WHR);
            // CoefType 2 is refused.
            Assert.False(m_Plugin.WriteXRefCoef_63(Teds(2)));

            var update = Teds(1);
            update.ModelNumber = 9;
            update.Sens_CalInitials = "CD";
            update.ITS90_RTPW = 25.25f;
            // With false, UpdateSysCalibData_301 updates identity fields such as the model and
            // initials but keeps the stored ITS-90 coefficients, so RTPW stays 25.5.
            Assert.True(m_Plugin.UpdateSysCalibData_301(false, update));
            m_Plugin.ReadXRefCoef_62(ref read);
            Assert.Equal(9, read.ModelNumber);
            Assert.Equal("CD", read.Sens_CalInitials);
            Assert.Equal(25.5f, read.ITS90_RTPW);
            // With true, the coefficients are written as well, so RTPW becomes 25.25.
            Assert.True(m_Plugin.UpdateSysCalibData_301(true, update));
            m_Plugin.ReadXRefCoef_62(ref read);
            Assert.Equal(25.25f, read.ITS90_RTPW);
        }

        [Fact]
        public void XDiffThermocoupleTedsIsWritten()
        {
            // For XDiff, CoefType holds the thermocouple type (here N), next to the cold-junction,
            // correction and resistance values.
            var teds = new TTedsData
            {
                ManufacturerId = 5, SerialNumberExtended = "XD-7", CoefType = (byte)SensorTemplateTc.TypeEnum.N, Sens_CJ_ONOFF = 1,
                CalDate_year = 2023, CalDate_month = 2, CalDate_day = 3, Correction_A = 0.1f, Correction_B = 1.001f, TC_Res = 12.5
            };
            Assert.True(m_Plugin.WriteXDiffCoef_65(teds));
            var read = new TTedsData();
            m_Plugin.ReadXDiffCoef_64(ref read);
            Assert.Equal("XD-7", read.SerialNumberExtended);
            Assert.Equal((byte)SensorTemplateTc.TypeEnum.N, read.CoefType);
            Assert.Equal(1, read.Sens_CJ_ONOFF);
            Assert.Equal(1.001f, read.Correction_B);
            Assert.Equal(12.5, read.TC_Res);
            var status = new TStatusXRefXDiff { XDiffStatus = 1 };
            Assert.True(m_Plugin.GetXRefXDiffStatus_60(ref status));
            Assert.Equal(1, status.XDiffStatus);
        }

        [Fact]
        public void InputAdjustmentsAreWrittenBySelector()
        {
            // Selectors 3 and 4 each keep their own A and B pair.
            Assert.True(m_Plugin.WriteSensorAdj_69(4, 1.002, -0.01));
            var adj = m_Plugin.ReadSensorAdj_68(4);
            Assert.Equal(1.002, adj.A_Coef, 9);
            Assert.Equal(-0.01, adj.B_Coef, 9);
            Assert.True(m_Plugin.WriteSensorAdj_69(3, 0.98, 0.02));
            Assert.Equal(0.98, m_Plugin.ReadSensorAdj_68(3).A_Coef, 9);
            // Selector 6 is never written here, and it reads back A = 1.
            Assert.Equal(1, m_Plugin.ReadSensorAdj_68(6).A_Coef, 9);
            // Selector 8 is out of range: A reads -99999 and the write fails.
            Assert.Equal(-99999, m_Plugin.ReadSensorAdj_68(8).A_Coef);
            Assert.False(m_Plugin.WriteSensorAdj_69(8, 1, 0));
        }

        [Fact]
        public void InternalDataIsReadBySelector()
        {
            m_Plugin.SetSetTemperature_4(70);
            // Selector 0 is the internal RTD, which reads the set point of 70.
            var rtd = m_Plugin.ReadInternData_70(0);
            Assert.Equal(70, rtd.TempCelcius, 6);
            Assert.Equal((byte)InputType.INT_RTD, rtd.MeasureUnitType);
            Assert.Equal(70, m_Plugin.ReadInternData_70(3).TempCelcius, 6);
            // A request for selector 9 comes back as selector 8, so requests beyond the last
            // selector are held at 8.
            Assert.Equal(8, m_Plugin.ReadInternData_70(9).IntDataSelect);
        }

        [Fact]
        public void ColdJunctionIsWrittenAndTheAutomaticValueRead()
        {
            Assert.True(m_Plugin.WriteCJ_53(new TColdJunction { CJMode = 1, CJValueMan = 21.5 }));
            var cj = new TColdJunction();
            Assert.True(m_Plugin.ReadCJ_52(ref cj));
            Assert.Equal(1, cj.CJMode);
            Assert.Equal(21.5, cj.CJValueMan, 6);
            // The automatic value is the engine's ambient temperature plus the adjustment: 26 +
            // 0.1 = 26.1. The adjustment must therefore be written before the read.
            m_Calibrator.Engine.Sensors.Ambient = Temperature.FromCelsius(26);
            m_Plugin.WriteCJInputAdjustment_79(0.1);
            Assert.True(m_Plugin.ReadCJ_52(ref cj));
            Assert.Equal(26.1, cj.CJValueAuto, 6);
            // Internal data selector 7 reports the same automatic cold-junction value.
            Assert.Equal(cj.CJValueAuto, m_Plugin.ReadInternData_70(7).TempCelcius, 6);
        }

        [Fact]
        public void ColdJunctionAdjustmentIsWritten()
        {
            Assert.True(m_Plugin.WriteCJInputAdjustment_79(-0.15));
            Assert.Equal(-0.15, m_Plugin.ReadCJInputAdjustment_78(), 9);
        }

        [Fact]
        public void ProtectionCodesAreWritten()
        {
            // Each write carries an access code next to its value, but only the values are read
            // back.
            Assert.True(m_Plugin.WriteFrequency_94(new TFrequency { Frequency = (byte)MainsFrequencyType.Only60Hz, FreqCode = 1234 }));
            Assert.Equal((byte)MainsFrequencyType.Only60Hz, m_Plugin.ReadFrequency_93());
            Assert.True(m_Plugin.WriteCountry_96(new TLanguage { Language = 49, LangCode = 4321 }));
            Assert.Equal(49u, m_Plugin.ReadCountry_95());
            Assert.True(m_Plugin.WriteSensorCode_98(new TSensCode { Sensgroup = 7, Code = 99 }));
            Assert.Equal(7u, m_Plugin.ReadSensorCode_97());
        }

        [Fact]
        public void AdConvertersFollowTheSetPoint()
        {
            // The converters of all three boards read the set point of 80.
            m_Plugin.SetSetTemperature_4(80);
            var cb = new TCB_AdConvData();
            Assert.True(m_Plugin.ReadCB_ADConverterValues_104(ref cb));
            Assert.Equal(80, cb.Rtd_Temperature, 6);
            Assert.True(cb.Rtd_ConverterOn > 0);
            var sib = new TSIB_ADConvData();
            Assert.True(m_Plugin.ReadSIB_ADConverterValues_105(ref sib));
            Assert.Equal(80, sib.TC_Temperature, 6);
            var rib = new TRIB_ADConvData();
            Assert.True(m_Plugin.ReadRIB_ADConverterValues_106(ref rib));
            Assert.Equal(80, rib.XRef_Temperature, 6);
        }

        [Fact]
        public void StirrerAndSilentModeAreWritten()
        {
            // The stirrer speed, silent mode and the four FPSC factors each round-trip unchanged,
            // and silent mode is switched off again.
            Assert.True(m_Plugin.WriteStirrer_111(60));
            Assert.Equal(60, m_Plugin.ReadStirrer_110());
            Assert.True(m_Plugin.ActivateSilent_113(true));
            Assert.True(m_Plugin.ReadSilent_112());
            Assert.True(m_Plugin.ActivateSilent_113(false));
            Assert.False(m_Plugin.ReadSilent_112());
            Assert.True(m_Plugin.WriteFpscFactors_115(new TFPSCfactors { Factor1 = 0.5, Factor2 = 1.5, Factor3 = 2.5, Factor4 = 3.5 }));
            var fpsc = new TFPSCfactors();
            Assert.True(m_Plugin.ReadFpscFactors_114(ref fpsc));
            Assert.Equal(new[] { 0.5, 1.5, 2.5, 3.5 }, new[] { fpsc.Factor1, fpsc.Factor2, fpsc.Factor3, fpsc.Factor4 });
        }

        [Fact]
        public void CalibrationInfoDescribesTheDevice()
        {
            // GetCalInfo returns text made of key:value pairs, such as ModelId:4125.
            var info = m_Plugin.GetCalInfo();
            Assert.Contains("Serial:" + m_Calibrator.Engine.Calibrator.SerialNumber, info);
            Assert.Contains("ModelId:4125", info);
            Assert.Contains("HasFPSC:True", info);
        }
    }
}
