/*
 * Builds, for four Diris device variants, the list of reset options a client can choose from, and
 * turns a chosen set of options into the ModBus register words that trigger those resets. Each
 * class fills AvailableValues with CResetService entries whose ResetParameters hold the full type
 * names of service interfaces. When SetServiceValue receives a CResetServices,
 * GetCombinationRegisterValue walks its SelectedValues and resolves each name back to a Type
 * through the inherited CreateDeviceServiceType. It then ORs a per-type bit into the register
 * words, which are stored in the ModBusValue held in m_protoValue before the base SetServiceValue
 * runs. ReadServiceForced does not query the device; it pushes a zero word into the cache and
 * reports success.
 */
using System;
using System.Collections.Generic;
using Rennetix.Device;
using Rennetix.Manager;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Statistic;
using Rennetix.Protocol;
using Rennetix.Services.Energy;
using Rennetix.Services.Metrology;
using ITimeCounter = Rennetix.Services.Metrology.ITimeCounter;
using Rennetix.Services.Quality;
namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reset map for the A10 variant: a single 16-bit command word with five option groups (current
    /// peaks, power peaks, active energy, reactive energy, time counter), each owning one bit.
    /// </summary>
    public class DirisValueResetServicesA10 : DirisValueReset
    {
       /// <summary>
       /// Pairs a ModBusValue as the wire value with a CResetServices as the service value. The
       /// overrides below reach both through `as` casts, so if either field is given another type,
       /// the cast yields null and the next member access throws NullReferenceException.
       /// </summary>
       public DirisValueResetServicesA10()
       {
            this.m_protoValue = new ModBusValue();
            this.m_serviceValue = new CResetServices();
       }

       /// <summary>
       /// Rebuilds the catalogue from scratch on every call by replacing AvailableValues with a new
       /// list, so repeated calls never pile up duplicate options. cacheParam is ignored. Each
       /// option stores FullName strings, which only work if CreateDeviceServiceType later maps
       /// them back to the same types GetCombination compares against.
       /// </summary>
       protected override void UpdateServiceValue(object cacheParam = null)
        {
            (this.m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();
            // All four per-phase and neutral current types map to bit 0x1, so picking this option
            // sets one bit however many names it lists.
            IResetService currentPeaks = new CResetService();
            currentPeaks.ResetParameters.Add(typeof(II1AvgMaxInst).FullName.ToString());
            currentPeaks.ResetParameters.Add(typeof(II2AvgMaxInst).FullName.ToString());
            currentPeaks.ResetParameters.Add(typeof(II3AvgMaxInst).FullName.ToString());
            currentPeaks.ResetParameters.Add(typeof(IInAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(currentPeaks);
            // These three power types share bit 0x2 in GetCombination, so the whole group is reset
            // by a single flag.
            IResetService powerPeaks = new CResetService();
            powerPeaks.ResetParameters.Add(typeof(IPAvgMaxPositivInst).FullName.ToString());
            powerPeaks.ResetParameters.Add(typeof(IQAvgMaxPositiv).FullName.ToString());
            powerPeaks.ResetParameters.Add(typeof(ISSumAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(powerPeaks);
            IResetService activeEnergy = new CResetService();
            activeEnergy.ResetParameters.Add(typeof(IEaPInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(activeEnergy);
            IResetService reactiveEnergy = new CResetService();
            reactiveEnergy.ResetParameters.Add(typeof(IErPInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(reactiveEnergy);
            IResetService timeCounter = new CResetService();
            // ITimeCounter here is the Metrology interface chosen by the using alias at the top,
            // and GetCombination compares against the same alias.
            timeCounter.ResetParameters.Add(typeof(ITimeCounter).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(timeCounter);
        }

        /// <summary>
        /// Encodes the selection into m_protoValue first and only then hands the value to the base,
        /// so the register word is ready before the base class runs. A non-CResetServices value
        /// skips the encoding and leaves the previous register array in place.
        /// </summary>
        public override void SetServiceValue(CValue newValue, object param =null)
        {
            CResetServices resetservices = newValue as CResetServices;
            if (resetservices != null)
            {

                ModBusValue protovalue = this.m_protoValue as ModBusValue;
                // A fresh one-element array replaces any words from an earlier write, so bits from
                // a previous selection never carry over.
                protovalue.ValueAsRegisters = new ushort[1];
                ushort[] combiationregister = this.GetCombinationRegisterValue(resetservices);
                protovalue.ValueAsRegisters[0] = combiationregister[0];
                    
            }

            // Unlike the other variants, this passes the cast result, so a value that is not a
            // CResetServices reaches the base as null rather than as the original object.
            base.SetServiceValue(resetservices, param);
        }
        /// <summary>
        /// Does not read anything from the device. It records a zero word in the cache under
        /// FinalServiceName and returns an OK result carrying the current ServiceValue.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret = null;
            ProtocolModBus.ProtocolModBus _prot = this.Protocol as ProtocolModBus.ProtocolModBus;
            ushort[] activeEnergy = new ushort[1];

            // A newly allocated ushort array is zero-filled, so the cache entry for
            // FinalServiceName becomes the single word 0.
            SingManager.Instance.CacheMgr.UpdateService(s_dev_name, this.Cfg.FinalServiceName, activeEnergy);

            // The result is keyed by ServiceName, while the cache update above uses
            // FinalServiceName.
            ret = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
            return ret;
        }
        /// <summary>
        /// ORs one bit per selected type into a single word. For example, selecting the
        /// current-peaks and active-energy options gives 0x1 | 0x80 = 0x81 (129). An empty
        /// SelectedValues leaves the word at 0.
        /// </summary>
        protected override ushort[] GetCombinationRegisterValue(CResetServices writeValue)
        {
            int writevalueint = 0; ;
            ushort[] combinationRegister = new ushort[1];
            foreach (var selectedReset in writeValue.SelectedValues)
            {
                foreach (var item in selectedReset.ResetParameters)
                {
                    Type t = CreateDeviceServiceType(item);
                    writevalueint = GetCombination(writevalueint,t);
                }
            }
            // Convert.ToUInt16 would throw OverflowException above 65535. The widest combination
            // here is 0x1 | 0x2 | 0x40 | 0x80 | 0x100 = 0x1C3 (451), so it always fits.
            combinationRegister[0] = Convert.ToUInt16(writevalueint);
            return combinationRegister;
        }

        /// <summary>
        /// The tests are independent ifs over plain OR, so a type seen twice changes nothing, and a
        /// type with no matching branch returns the input value unchanged.
        /// </summary>
        int GetCombination(int writevalueint,Type t)
        {
            if (t==typeof(II1AvgMaxInst) || t==typeof(II2AvgMaxInst) || t==typeof(II3AvgMaxInst) || t==typeof(IInAvgMaxInst))
            {
                writevalueint = (writevalueint | 0x1);
            }
            if (t==typeof(IPAvgMaxPositivInst) || t==typeof(IQAvgMaxPositiv)||t==typeof(ISSumAvgMaxInst))
            {
                 writevalueint =   (writevalueint | 0x2); 
            }
            if (t==typeof(IEaPInst))
            {
                writevalueint = (writevalueint | 0x80);
            }
            if (t==typeof(IErPInst))
            {
                writevalueint = (writevalueint | 0x100);
            }
            if (t==typeof(ITimeCounter))
            {
                writevalueint = (writevalueint | 0x40);
            }
            return writevalueint;
        }

    }

    /// <summary>
    /// Reset map for the A20 V2 variant: one command word. The power-peak option carries only the
    /// positive active-power type, and there is no time-counter option.
    /// </summary>
    public class DirisValueResetServicesA20V2:DirisValueReset
    {
       public DirisValueResetServicesA20V2()
       {
            this.m_protoValue = new ModBusValue();
            this.m_serviceValue = new CResetServices();
       }

        /// <summary>
        /// Same rebuild-on-every-call pattern as the A10 map, with four options instead of five.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (this.m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();
            IResetService currentPeaks = new CResetService();
            currentPeaks.ResetParameters.Add(typeof(II1AvgMaxInst).FullName.ToString());
            currentPeaks.ResetParameters.Add(typeof(II2AvgMaxInst).FullName.ToString());
            currentPeaks.ResetParameters.Add(typeof(II3AvgMaxInst).FullName.ToString());
            currentPeaks.ResetParameters.Add(typeof(IInAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(currentPeaks);
            IResetService activePowerPeak = new CResetService();
            activePowerPeak.ResetParameters.Add(typeof(IPAvgMaxPositivInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(activePowerPeak);
            IResetService activeEnergy = new CResetService();
            activeEnergy.ResetParameters.Add(typeof(IEaPInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(activeEnergy);
            IResetService reactiveEnergy = new CResetService();
            reactiveEnergy.ResetParameters.Add(typeof(IErPInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(reactiveEnergy);
        }

        /// <summary>
        /// Encodes the selection into a one-word register array, then passes the original newValue,
        /// not the cast result, to the base.
        /// </summary>
        public override void SetServiceValue(CValue newValue, object param = null)
        {
            CResetServices resetservices = newValue as CResetServices;
            if (resetservices != null)
            {
                ModBusValue protovalue = this.m_protoValue as ModBusValue;
                protovalue.ValueAsRegisters = new ushort[1];
                ushort[] combiationregister = this.GetCombinationRegisterValue(resetservices);
                protovalue.ValueAsRegisters[0] = combiationregister[0];
            }
            base.SetServiceValue(newValue, param);
        }
        /// <summary>
        /// Same behaviour as the A10 variant: no device read, just a single zero word written to
        /// the cache under FinalServiceName and an OK result built from the current ServiceValue.
        /// The reply list is created and never filled.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret = null;
            ProtocolModBus.ProtocolModBus _prot = this.Protocol as ProtocolModBus.ProtocolModBus;
            List<ushort[]> Replylist = new List<ushort[]>();

            ushort[] DateSaisieRet = new ushort[1];

            SingManager.Instance.CacheMgr.UpdateService(s_dev_name, this.Cfg.FinalServiceName, DateSaisieRet);
            ret = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);

            return ret;
        }
        /// <summary>
        /// Builds one word from the selection. For example, choosing current peaks and reactive
        /// energy gives 0x1 | 0x100 = 0x101 (257), which Convert.ToUInt16 accepts without overflow.
        /// </summary>
        protected override ushort[] GetCombinationRegisterValue(CResetServices writeValue)
        {
            int writevalueint = 0;
            ushort[] combinationRegister = new ushort[1];
            foreach (var selectedReset in writeValue.SelectedValues)
            {
                foreach (var item in selectedReset.ResetParameters)
                {
                    Type t = CreateDeviceServiceType(item);
                    writevalueint = GetCombination(writevalueint,t);
                }
            }
            combinationRegister[0] = Convert.ToUInt16(writevalueint);
            return combinationRegister;
        }

        /// <summary>
        /// Only the positive active-power type sets 0x2 here. The reactive and apparent power types
        /// have no branch, so if their names are selected they add nothing to the word.
        /// </summary>
        int GetCombination(int writevalueint,Type t)
        {
            if (t == typeof(II1AvgMaxInst) || t == typeof(II2AvgMaxInst) || t == typeof(II3AvgMaxInst) || t == typeof(IInAvgMaxInst))
            {
                writevalueint = (writevalueint | 0x1);
            }
            if (t==typeof(IPAvgMaxPositivInst))
            {
                writevalueint=(writevalueint|0x2);
            }
            if (t==typeof(IEaPInst))
            {
                writevalueint = (writevalueint | 0x80);
            }
            if (t==typeof(IErPInst))
            {
                writevalueint = (writevalueint | 0x100);
            }
            return writevalueint;
        }
    }
    /// <summary>
    /// Reset map for the A20 V3 variant. It has the same four groups and bit values as the A10 map
    /// without the time counter, so its widest word is 0x1 | 0x2 | 0x80 | 0x100 = 0x183.
    /// </summary>
    public class DirisValueResetServicesA20V3 : DirisValueReset
    {
        public DirisValueResetServicesA20V3()
        {
            this.m_protoValue = new ModBusValue();
            this.m_serviceValue = new CResetServices();
        }
        /// <summary>
        /// Rebuilds the four-option catalogue on each call. The power-peak option lists three
        /// types, all of which map to bit 0x2.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (this.m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();
            IResetService currentPeaks = new CResetService();
            currentPeaks.ResetParameters.Add(typeof(II1AvgMaxInst).FullName.ToString());
            currentPeaks.ResetParameters.Add(typeof(II2AvgMaxInst).FullName.ToString());
            currentPeaks.ResetParameters.Add(typeof(II3AvgMaxInst).FullName.ToString());
            currentPeaks.ResetParameters.Add(typeof(IInAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(currentPeaks);
            IResetService powerPeaks = new CResetService();
            powerPeaks.ResetParameters.Add(typeof(IPAvgMaxPositivInst).FullName.ToString());
            powerPeaks.ResetParameters.Add(typeof(IQAvgMaxPositiv).FullName.ToString());
            powerPeaks.ResetParameters.Add(typeof(ISSumAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(powerPeaks);
            IResetService activeEnergy = new CResetService();
            activeEnergy.ResetParameters.Add(typeof(IEaPInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(activeEnergy);
            IResetService reactiveEnergy = new CResetService();
            reactiveEnergy.ResetParameters.Add(typeof(IErPInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(reactiveEnergy);
        }

        /// <summary>
        /// Writes the encoded word into a fresh one-element register array before delegating to the
        /// base with the original newValue.
        /// </summary>
        public override void SetServiceValue(CValue newValue, object param = null)
        {
            CResetServices resetservices = newValue as CResetServices;
            if (resetservices != null)
            {
                ModBusValue protovalue = this.m_protoValue as ModBusValue;
                protovalue.ValueAsRegisters = new ushort[1];
                ushort[] combiationregister = this.GetCombinationRegisterValue(resetservices);
                protovalue.ValueAsRegisters[0] = combiationregister[0];
            }
            base.SetServiceValue(newValue, param);
        }
        /// <summary>
        /// Stores a single zero word in the cache for FinalServiceName and reports success without
        /// contacting the device.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret = null;
            ushort[] DateSaisieRet = new ushort[1];
            ProtocolModBus.ProtocolModBus _prot = this.Protocol as ProtocolModBus.ProtocolModBus;

            SingManager.Instance.CacheMgr.UpdateService(s_dev_name, this.Cfg.FinalServiceName, DateSaisieRet);
            ret = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);

            return ret;
        }
        /// <summary>
        /// For example, selecting every option yields 0x1 | 0x2 | 0x80 | 0x100 = 0x183 (387).
        /// Selecting nothing yields 0.
        /// </summary>
        protected override ushort[] GetCombinationRegisterValue(CResetServices writeValue)
        {
            int writevalueint = 0;
            ushort[] combinationRegister = new ushort[1];
            foreach (var selectedReset in writeValue.SelectedValues)
            {
                foreach (var item in selectedReset.ResetParameters)
                {
                    Type t = CreateDeviceServiceType(item);
                    writevalueint = GetCombination(writevalueint,t);
                }
            }
            combinationRegister[0] = Convert.ToUInt16(writevalueint);
            return combinationRegister;
        }

        /// <summary>
        /// Independent OR tests: each matching type sets its group bit, repeats are harmless, and
        /// unknown types leave the value as it was.
        /// </summary>
        int GetCombination(int writevalueint,Type t)
        {
            if (t == typeof(II1AvgMaxInst) || t == typeof(II2AvgMaxInst) || t == typeof(II3AvgMaxInst) || t == typeof(IInAvgMaxInst))
            {
                writevalueint = (writevalueint | 0x1);
            }
            if (t==typeof(IPAvgMaxPositivInst) || t==typeof(IQAvgMaxPositiv)||t==typeof(ISSumAvgMaxInst))
            {
                 writevalueint =   (writevalueint | 0x2); 
            }
            if (t==typeof(IEaPInst))
            {
                writevalueint = (writevalueint | 0x80);
            }
            if (t==typeof(IErPInst))
            {
                writevalueint = (writevalueint | 0x100);
            }
            return writevalueint;
        }
    }
    /// <summary>
    /// Reset map for the A40 V2 variant. It uses three register words: the first holds peak,
    /// counter, energy and demand-maximum flags, and the third holds history flags.
    /// </summary>
    public class DirisValueResetServicesA40v2 : DirisValueReset
    {
        public DirisValueResetServicesA40v2()
        {
            this.m_protoValue = new ModBusValue();
            this.m_serviceValue = new CResetServices();
        }

        /// <summary>
        /// Unlike the smaller maps, most quantities get their own option. Only the current,
        /// phase-to-phase voltage, phase voltage and energy-history groups bundle several types
        /// behind one flag.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (this.m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();
            IResetService i1maxi = new CResetService();
            i1maxi.ResetParameters.Add(typeof(II1AvgMaxInst).FullName.ToString());
            i1maxi.ResetParameters.Add(typeof(II2AvgMaxInst).FullName.ToString());
            i1maxi.ResetParameters.Add(typeof(II3AvgMaxInst).FullName.ToString());
            i1maxi.ResetParameters.Add(typeof(IInAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(i1maxi);
            IResetService pavgmaxpotivi = new CResetService();
            pavgmaxpotivi.ResetParameters.Add(typeof(IPAvgMaxPositivInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(pavgmaxpotivi);
            IResetService pavgmaxnegativi = new CResetService();
            pavgmaxnegativi.ResetParameters.Add(typeof(IPAvgMaxNegativInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(pavgmaxnegativi);
            IResetService qpositivi = new CResetService();
            qpositivi.ResetParameters.Add(typeof(IQAvgMaxPositiv).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(qpositivi);
            IResetService qnegativvi = new CResetService();
            qnegativvi.ResetParameters.Add(typeof(IQAvgMaxNegativ).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(qnegativvi);
            IResetService ssumavgmaxi = new CResetService();
            ssumavgmaxi.ResetParameters.Add(typeof(ISSumAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(ssumavgmaxi);
            IResetService timecounteri = new CResetService();
            timecounteri.ResetParameters.Add(typeof(ITimeCounter).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(timecounteri);
            IResetService EaPInsti = new CResetService();
            EaPInsti.ResetParameters.Add(typeof(IEaPInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(EaPInsti);
            IResetService ErPInsti = new CResetService();
            ErPInsti.ResetParameters.Add(typeof(IErPInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(ErPInsti);
            IResetService Esinsti = new CResetService();
            Esinsti.ResetParameters.Add(typeof(IEsInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(Esinsti);
            IResetService EaNinsti = new CResetService();
            EaNinsti.ResetParameters.Add(typeof(IEaNInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(EaNinsti);
            IResetService ErNinsti = new CResetService();
            ErNinsti.ResetParameters.Add(typeof(IErNInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(ErNinsti);
            IResetService u23avgmaxi = new CResetService();
            u23avgmaxi.ResetParameters.Add(typeof(IU12AvgMaxInst).FullName.ToString());
            u23avgmaxi.ResetParameters.Add(typeof(IU23AvgMaxInst).FullName.ToString());
            u23avgmaxi.ResetParameters.Add(typeof(IU31AvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(u23avgmaxi);
            IResetService vavgmaxi = new CResetService();
            vavgmaxi.ResetParameters.Add(typeof(IV1AvgMaxInst).FullName.ToString());
            vavgmaxi.ResetParameters.Add(typeof(IV2AvgMaxInst).FullName.ToString());
            vavgmaxi.ResetParameters.Add(typeof(IV3AvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(vavgmaxi);
            IResetService freqi = new CResetService();
            freqi.ResetParameters.Add(typeof(IFreqAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(freqi);
            // RESET HISTO
            IResetService HistoAlarm = new CResetService();
            // Every history option below is decoded by GetCombinationThirdRegister, so its bits
            // land in the third word, not the first.
            HistoAlarm.ResetParameters.Add(typeof(IAlarmHistory).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(HistoAlarm);
            IResetService HistoSag = new CResetService();
            HistoSag.ResetParameters.Add(typeof(IVoltageSagHistory).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(HistoSag);
            IResetService HistoSwell = new CResetService();
            HistoSwell.ResetParameters.Add(typeof(IVoltageSwellHistory).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(HistoSwell);
            IResetService HistoCutOff = new CResetService();
            HistoCutOff.ResetParameters.Add(typeof(IVoltageCutOffHistory).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(HistoCutOff);
            // All names in this option map to bit 0x200 of the third word, so selecting it sets
            // that single bit however many names it lists.
            IResetService HistoEnergy = new CResetService();
            HistoEnergy.ResetParameters.Add(typeof(IPPositiveHistory).FullName.ToString());
            HistoEnergy.ResetParameters.Add(typeof(IPNegativeHistory).FullName.ToString());
            HistoEnergy.ResetParameters.Add(typeof(IQPositiveHistory).FullName.ToString());
            HistoEnergy.ResetParameters.Add(typeof(IPNegativeHistory).FullName.ToString());
            HistoEnergy.ResetParameters.Add(typeof(ISHistory).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(HistoEnergy);
        }

        /// <summary>
        /// Allocates three words to match the three the encoder returns, and copies them in order.
        /// Resizing either array alone would make the copy go out of range.
        /// </summary>
        public override void SetServiceValue(CValue newValue, object param =null)
        {
            CResetServices resetservices = newValue as CResetServices;
            if (resetservices != null)
            {
                ModBusValue protovalue = this.m_protoValue as ModBusValue;
                // A fresh three-element array means words not touched by the encoder are sent as
                // zero.
                protovalue.ValueAsRegisters = new ushort[3];
                ushort[] combiationregister = this.GetCombinationRegisterValue(resetservices);

                protovalue.ValueAsRegisters[0] = combiationregister[0];
                protovalue.ValueAsRegisters[1] = combiationregister[1];
                protovalue.ValueAsRegisters[2] = combiationregister[2];
            }

            base.SetServiceValue(newValue, param);
        }
        /// <summary>
        /// Like the other variants, it writes a single zero word to the cache under
        /// FinalServiceName, even though this variant writes three words, and returns an OK result
        /// with the current ServiceValue.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret = null;

            ushort[] DateSaisieRet = new ushort[1];
            ProtocolModBus.ProtocolModBus _prot = this.Protocol as ProtocolModBus.ProtocolModBus;

            SingManager.Instance.CacheMgr.UpdateService(s_dev_name, this.Cfg.FinalServiceName, DateSaisieRet);
            ret = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
            


            return ret;
        }
        /// <summary>
        /// The encoder mutates the shared array in place rather than threading a value through. For
        /// example, selecting the phase-voltage option, the frequency option and the alarm history
        /// gives regs[0] = 0x4000 | 0x8000 = 0xC000 and regs[2] = 0x8, so the words are {0xC000, 0,
        /// 0x8}.
        /// </summary>
        protected override ushort[] GetCombinationRegisterValue(CResetServices writeValue)
        {
            ushort[] combinationRegisters = new ushort[3];
            foreach (var selectedReset in writeValue.SelectedValues)
            {
                foreach (var item in selectedReset.ResetParameters)
                {
                    Type t = CreateDeviceServiceType(item);
                    GetCombination(combinationRegisters, t);
                }
            }
            return combinationRegisters;
        }

        /// <summary>
        /// Offers each type to all three register helpers. The first and third helpers test
        /// disjoint sets of types, so a type sets bits in at most one word.
        /// </summary>
        void GetCombination(ushort[] regs,Type t)
        {
            GetCombinationFirstRegister(regs, t);
            GetCombinationSecondRegister(regs, t);
            GetCombinationThirdRegister(regs, t);
        }

        /// <summary>
        /// Bit layout of the first word: 0x1 currents, 0x2 and 0x4 positive and negative active
        /// power, 0x8 and 0x10 reactive power, 0x20 apparent power, 0x40 time counter, 0x80 and
        /// 0x100 positive energies, 0x200 the IEsInst energy, 0x400 and 0x800 negative energies,
        /// 0x2000 phase-to-phase voltages, 0x4000 phase voltages, 0x8000 frequency.
        /// </summary>
        void GetCombinationFirstRegister(ushort[] regs,Type t)
        {
            if (t == typeof(II1AvgMaxInst) || t == typeof(II2AvgMaxInst) || t == typeof(II3AvgMaxInst) || t == typeof(IInAvgMaxInst))
            {
                // ushort | int widens to int. The result never exceeds 0xFFFF, so Convert.ToUInt16
                // narrows it back without throwing.
                regs[0] = Convert.ToUInt16(regs[0] | 0x1);
            }
            if (t == typeof(IPAvgMaxPositivInst))
            {
                regs[0] = Convert.ToUInt16(regs[0] | 0x2);
            }
            if (t == typeof(IPAvgMaxNegativInst))
            {
                regs[0] = Convert.ToUInt16(regs[0] | 0x4);
            }
            if (t == typeof(IQAvgMaxPositiv))
            {
                regs[0] = Convert.ToUInt16(regs[0] | 0x8);
            }
            if (t == typeof(IQAvgMaxNegativ))
            {
                regs[0] = Convert.ToUInt16(regs[0] | 0x10);
            }
            if (t == typeof(ISSumAvgMaxInst))
            {
                regs[0] = Convert.ToUInt16(regs[0] | 0x20);
            }
            if (t == typeof(ITimeCounter))
            {
                regs[0] = Convert.ToUInt16(regs[0] | 0x40);
            }
            if (t == typeof(IEaPInst))
            {
                regs[0] = Convert.ToUInt16(regs[0] | 0x80);
           }
            if (t == typeof(IErPInst))
            {
                regs[0] = Convert.ToUInt16(regs[0] | 0x100);
            }
            if (t == typeof(IEaNInst))
            {
                regs[0] = Convert.ToUInt16(regs[0] | 0x400);
            }
            if (t == typeof(IErNInst))
            {
                regs[0] = Convert.ToUInt16(regs[0] | 0x800);
            }
            if (t == typeof(IEsInst))
            {
                regs[0] = Convert.ToUInt16(regs[0] | 0x200);
            }
            // The three phase-to-phase voltage maxima share one flag, matching the single option
            // that lists all three.
            if (t == typeof(IU12AvgMaxInst) || t == typeof(IU23AvgMaxInst) || t == typeof(IU31AvgMaxInst))
            {
                regs[0] = Convert.ToUInt16(regs[0] | 0x2000);
            }
            if (t == typeof(IV1AvgMaxInst) || t == typeof(IV2AvgMaxInst) || t == typeof(IV3AvgMaxInst))
            {
                regs[0] = Convert.ToUInt16(regs[0] | 0x4000);
            }
            if (t == typeof(IFreqAvgMaxInst))
            {
                // 0x8000 is the top bit of the 16-bit word. The OR result is at most 65535, so the
                // conversion still succeeds.
                regs[0] = Convert.ToUInt16(regs[0] | 0x8000);
            }
        }
        void GetCombinationSecondRegister(ushort[] regs, Type t)
        {

        }
        /// <summary>
        /// Bit layout of the third word: 0x8 alarm history, 0x10 sag, 0x20 swell, 0x40 cut-off,
        /// 0x200 power and energy histories. Repeated or unknown types leave regs[2] unchanged.
        /// </summary>
        void GetCombinationThirdRegister(ushort[] regs, Type t)
        {
            if (t == typeof(IAlarmHistory))
            {
                regs[2] = Convert.ToUInt16(regs[2] | 0x8);
            }
            if (t == typeof(IVoltageSagHistory))
            {
                regs[2] = Convert.ToUInt16(regs[2] | 0x10);
            }
            if (t == typeof(IVoltageSwellHistory))
            {
                regs[2] = Convert.ToUInt16(regs[2] | 0x20);
            }
            if (t == typeof(IVoltageCutOffHistory))
            {
                regs[2] = Convert.ToUInt16(regs[2] | 0x40);
            }
            // Five history types, positive and negative active and reactive power plus apparent
            // power, all set 0x200, so any of them alone requests the shared history reset.
            if (t == typeof(IPPositiveHistory) || t == typeof(IPNegativeHistory) || t == typeof(IQPositiveHistory) || t == typeof(IQNegativeHistory) || t == typeof(ISHistory))
            {
                regs[2] = Convert.ToUInt16(regs[2] | 0x200);
            }
        }

    }



}
