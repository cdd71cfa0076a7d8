/*
 * SIB analog converter data passed by reference to ReadSIB_ADConverterValues_105. Each channel
 * (RTD, thermocouple, voltage, current and cold junction) pairs a temperature and scaled value
 * with raw long converter values, and RTD and CJ keep separate On and Off values.
 */
using System;

namespace Cyrivik.Syrevo.Communication
{
	/// <summary>
	///	XRef Reference related Analog Converter Data.
	/// </summary>
	public struct TSIB_ADConvData
	{
		public double Rtd_Temperature;
		public double Rtd_ScaledValue;
		public long Rtd_ConverterOn;
		public long Rtd_ConverterOff;
		public long Rtd_RefConverterOn;
		public long Rtd_RefConverterOff;
		
		public double TC_Temperature;
		public double TC_ScaledValue;
		public long TC_Converter;
		
		public double Volt_Temperature;
		public double Volt_ScaledValue;
		public long Volt_Converter;
		
		public double Cur_Temperature;
		public double Cur_ScaledValue;
		public long Cur_Converter;
		
		public double CJ_Temperature;
		public double CJ_ScaledValue;
		public long CJ_ConverterOn;
		public long CJ_ConverterOff;
	}
}
