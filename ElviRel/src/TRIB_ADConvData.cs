using System;

namespace Cyrivik.Syrevo.Communication
{
	/// <summary>
	///	XRef Ref and XDiff Ref related Analog Converter Data.
	/// </summary>
	public struct TRIB_ADConvData
	{
		/// <summary>
		/// XRef uses two reference channels, each with an On and Off reading.
		/// </summary>
		public double XRef_Temperature;
		public double XRef_ScaledValue;
		public long XRef_ConverterOn;
		public long XRef_ConverterOff;
		public long XRef1_RefConverterOn;
		public long XRef1_RefConverterOff;
		public long XRef2_RefConverterOn;
		public long XRef2_RefConverterOff;
		
		/// <summary>
		/// Diff has a single converter and a single reference reading.
		/// </summary>
		public double Diff_Temperature;
		public double Diff_ScaledValue;
		public long Diff_Converter;
		public long Diff_RefConverter;
	}
}
