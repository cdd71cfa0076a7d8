/*
 * Primary-input analog converter readings passed by reference to ReadCB_ADConverterValues_104.
 * They cover the RTD, two thermocouple channels and ambient, each a temperature with raw long
 * converter values.
 */
using System;

namespace Cyrivik.Syrevo.Communication
{
  /// <summary>
  /// Primary Input related Analog Converter Data.
  /// </summary>
  public struct TCB_AdConvData
  {
    public double Rtd_Temperature;
    public double Rtd_ScaledValue;
    public long Rtd_ConverterOn;
    public long Rtd_ConverterOff;
    public long Rtd_RefConverterOn;
    public long Rtd_RefConverterOff;
    
    public double TC1_Temperature;
    public double TC1_ScaledValue;
    public long TC1_Converter;
    
    public double TC2_Temperature;
    public double TC2_ScaledValue;
    public long TC2_Converter;
    
    public double Amb_Temperature;
    public long Amb_Converter;
  }
}
