/*
 * Extends the public calibrator contract with factory reset, uptime, control-loop tuning, sound
 * and relay output, hardware revision and protection settings. IDorleTiaClient and IZalmerioEngine
 * both return their calibrator manager as this wider type, so callers holding either one reach
 * these members without a cast.
 */
using System;
using Cyrivik.Syrevo.Communication.JCDAO;
using Cyrivik.Syrevo.Communication.Utilities;


namespace Cyrivik.Syrevo.Communication.JCEngine
{
    public interface ICalibratorManagerInternal : ICalibratorManager
    {
        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 4, "-", InterfaceStatusAttribute.UIStatus.NotImplemented )]
        void SetFactoryDefaults();


        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 3, "-", InterfaceStatusAttribute.UIStatus.NotImplemented )]
        TimeSpan CalibratorUptime
        {
            get;
        }

        /// <summary>
        /// MainsFrequency is get-only here and shares MainsFrequencyType with
        /// SetFrequencyProtection and FrequencyProtection below.
        /// </summary>
        [InterfaceStatus( InterfaceStatusAttribute.Status.NotDone, -1, "-", InterfaceStatusAttribute.UIStatus.NotImplemented )]
        MainsFrequencyType MainsFrequency
        {
            get;
        }

        [InterfaceStatus( InterfaceStatusAttribute.Status.NotDone, 1, "-", InterfaceStatusAttribute.UIStatus.ZalmerioCalcOnly )]
        JCDouble GlobalPIDCoefficient
        {
            get;
            set;
        }

        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.ZalmerioCalcOnly )]
        PIDCollectionInfo PIDLoopParameters
        {
            get;
            set;
        }

        [InterfaceStatus( InterfaceStatusAttribute.Status.NotDone, -1, "-", InterfaceStatusAttribute.UIStatus.ZalmerioCalcOnly )]
        FPSCRegulationFactorsInfo FPSCRegulationFactors
        {
            get;
            set;
        }

        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 1, "-", InterfaceStatusAttribute.UIStatus.ZalmerioCalcOnly )]
        JCDouble CJAdjustmentCoefficient
        {
            get;
            set;
        }

        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 5, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        OutputSoundSyncRelayInfo OutputSoundSyncRelay
        {
            get;
            set;
        }

        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 5, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        void PlaySound( SoundType sound );

        [InterfaceStatus( InterfaceStatusAttribute.Status.Done, 5, "-", InterfaceStatusAttribute.UIStatus.Implemented )]
        HWRevisionInfo HardwareRevision
        {
            get;
        }

        /// <summary>
        /// Each protected value is written through a Set method that takes the new value plus a
        /// short code and reports success as a bool. It is read back through a get-only property,
        /// so the Set method is the only write path this interface offers.
        /// </summary>
        bool SetCountryProtection( UInt32 value, short code );

        UInt32 CountryProtection
        {
            get;
        }

        bool SetSensorProtection( UInt32 value, short code );

        UInt32 SensorProtection
        {
            get;
        }

        /// <summary>
        /// The matching OptionCode getter is declared on ICalibratorManager, so the value can be
        /// read through the public interface, while writing it needs this internal one.
        /// </summary>
        bool SetOptionCode( UInt32 value, short code );

        bool SetFrequencyProtection( MainsFrequencyType value, short code );

        MainsFrequencyType FrequencyProtection
        {
            get;
        }

        int CalibrationCheckInterval
        {
            get;
            set;
        }
    }
}
