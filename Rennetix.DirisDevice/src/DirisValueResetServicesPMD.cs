/*
 * Offers a fixed catalogue of resettable measurement groups and turns a caller's selection of them
 * into Modbus reset commands for one device. UpdateServiceValue fills the CResetServices held in
 * m_serviceValue with 53 groups, each a list of interface type full names. WriteServiceForced
 * walks the selected groups and folds every name, through three helpers, into bitmasks for partial
 * energy counters, a two-word min/max pair and a separate network register. The device is then
 * driven in a fixed order: unlock, mask writes, save, reset. Each step runs only after the one
 * before succeeded, so the returned result is the first failure or the last success.
 */
using System;
using System.Collections.Generic;

using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Statistic;
using Rennetix.Services.Energy;
using Rennetix.Manager;
using Rennetix.Services.Quality;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reset service for one device family. Protocol, Cfg, ServiceValue, m_protoValue and
    /// m_serviceValue are not declared here, so they come from DirisValueReset. This class adds the
    /// catalogue of groups, the name-to-bit tables and the register write sequence.
    /// </summary>
    public class DirisValueResetServicesPMD : DirisValueReset
    {
        /// <summary>
        /// Start of the unlock write. UnlockRegister writes two words here, UNLOCK_REGISTER_VAL and
        /// then a zero, and WriteServiceForced calls it before writing any reset mask.
        /// </summary>
        protected const UInt16 UNLOCK_REGISTER_ADDRESS = 0xE300;
        /// <summary>
        /// Key word sent as the first of the two unlock registers; the code only passes it to the
        /// device and never inspects it.
        /// </summary>
        protected const UInt16 UNLOCK_REGISTER_VAL = 0x1AA9;

        /// <summary>
        /// One command register serves two commands: SaveRegister writes SAVE_VALUE here and, only
        /// if that write succeeds, ResetDevice writes RESET_VALUE to this same address.
        /// </summary>
        protected const UInt16 SAVE_REGISTER_ADDRESS = 0xE200;
        protected const UInt16 SAVE_VALUE = 0xA1;
        /// <summary>
        /// Sent to the same address as SAVE_VALUE, and always second, because ResetDevice is
        /// reached only from SaveRegister after a successful save.
        /// </summary>
        protected const UInt16 RESET_VALUE = 0xB2;

        /// <summary>
        /// Base of the reset block. The partial counter mask is written to this address, 0x4E80,
        /// and the two min/max words are written together starting at the next address, 0x4E81, so
        /// they occupy 0x4E81 and 0x4E82.
        /// </summary>
        protected const UInt16 PARTIAL_ENERGIES_METERS_RESET_ADDR = 0x4E80;
        protected const UInt16 PARTIAL_ENERGIES_METERS_RESET_LOAD_OFFSET = 0x0800;
        /// <summary>
        /// Single mask value written at 0x4E80 for any partial energy selection.
        /// GetCombinationPartialCounters assigns it instead of OR-ing bits, so the word is the same
        /// whichever of the five partial groups, and however many, are selected.
        /// </summary>
        protected const UInt16 PARTIAL_ENERGIES_METERS_RESET_VAL = 0x3F;

        /// <summary>
        /// Creates the Modbus value holder and an empty CResetServices. UpdateServiceValue and
        /// WriteServiceForced work with m_serviceValue as a CResetServices, and the as-casts there
        /// yield null for any other type, so this field must keep holding that type.
        /// </summary>
        public DirisValueResetServicesPMD()
            : base()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }

        /// <summary>
        /// Rebuilds the catalogue from scratch. A fresh AvailableValues list is assigned first, so
        /// calling this again replaces the 53 groups rather than appending duplicates. Each group
        /// stores interface full names, and those strings are the only link to the bit tables:
        /// WriteServiceForced passes every name through the GetCombination helpers, which compare
        /// it with the same typeof(...).FullName values. A name added here without a matching check
        /// in a helper sets no bit and so causes no mask write.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (this.m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();

            // Average-based maximum for V1, V2, V3 and Vn. Each of these four names sets bit
            // 0x0001 of the average word, which is regs[0] of the two-word min/max pair written at
            // 0x4E81.
            IResetService resetService = new CResetService();
            resetService.ResetParameters.Add(typeof(IV1AvgMaxInst).FullName.ToString());
            resetService.ResetParameters.Add(typeof(IV2AvgMaxInst).FullName.ToString());
            resetService.ResetParameters.Add(typeof(IV3AvgMaxInst).FullName.ToString());
            resetService.ResetParameters.Add(typeof(IVnAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService);

            // Average-based maximum for U12, U23 and U31. These three names set bit 0x0002 of the
            // average word.
            IResetService resetService2 = new CResetService();
            resetService2.ResetParameters.Add(typeof(IU12AvgMaxInst).FullName.ToString());
            resetService2.ResetParameters.Add(typeof(IU23AvgMaxInst).FullName.ToString());
            resetService2.ResetParameters.Add(typeof(IU31AvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService2);

            // Average-based maximum for I1, I2, I3 and In. These names set bit 0x0004 of the
            // average word.
            IResetService resetService3 = new CResetService();
            resetService3.ResetParameters.Add(typeof(II1AvgMaxInst).FullName.ToString());
            resetService3.ResetParameters.Add(typeof(II2AvgMaxInst).FullName.ToString());
            resetService3.ResetParameters.Add(typeof(II3AvgMaxInst).FullName.ToString());
            resetService3.ResetParameters.Add(typeof(IInAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService3);

            // Single-name group for the average-based frequency maximum. It sets bit 0x0008 of the
            // average word.
            IResetService resetService4 = new CResetService();
            resetService4.ResetParameters.Add(typeof(IFreqAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService4);

            // Average-based active power maximum. Its names set AvgMinMaxP, which is two bits at
            // once, 0x0010 + 0x0020 = 0x0030, so bits b4 and b5 go to the device together.
            IResetService resetService5 = new CResetService();
            resetService5.ResetParameters.Add(typeof(IP1AvgMaxInst).FullName.ToString());
            resetService5.ResetParameters.Add(typeof(IP2AvgMaxInst).FullName.ToString());
            resetService5.ResetParameters.Add(typeof(IP3AvgMaxInst).FullName.ToString());
            resetService5.ResetParameters.Add(typeof(IPSumAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService5);

            // Average-based reactive power maximum. Its names set AvgMinMaxQ, 0x0040 + 0x0080 =
            // 0x00C0, which again covers two bits.
            IResetService resetService6 = new CResetService();
            resetService6.ResetParameters.Add(typeof(IQ1AvgMaxInst).FullName.ToString());
            resetService6.ResetParameters.Add(typeof(IQ2AvgMaxInst).FullName.ToString());
            resetService6.ResetParameters.Add(typeof(IQ3AvgMaxInst).FullName.ToString());
            resetService6.ResetParameters.Add(typeof(IQSumAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService6);

            // Average-based apparent power maximum. Its names set bit 0x0100 of the average word.
            IResetService resetService7 = new CResetService();
            resetService7.ResetParameters.Add(typeof(IS1AvgMaxInst).FullName.ToString());
            resetService7.ResetParameters.Add(typeof(IS2AvgMaxInst).FullName.ToString());
            resetService7.ResetParameters.Add(typeof(IS3AvgMaxInst).FullName.ToString());
            resetService7.ResetParameters.Add(typeof(ISSumAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService7);

            // Average-based power factor maximum. Its names set bit 0x0200 of the average word.
            IResetService resetService8 = new CResetService();
            resetService8.ResetParameters.Add(typeof(IpF1AvgMaxInst).FullName.ToString());
            resetService8.ResetParameters.Add(typeof(IpF2AvgMaxInst).FullName.ToString());
            resetService8.ResetParameters.Add(typeof(IpF3AvgMaxInst).FullName.ToString());
            resetService8.ResetParameters.Add(typeof(IpFSumAvgMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService8);

            // Minimum counterpart of resetService. Its names set the same bit, 0x0001, in the
            // average word, so selecting this group, the maximum group or both produces an
            // identical mask.
            IResetService resetService9 = new CResetService();
            resetService9.ResetParameters.Add(typeof(IV1AvgMinInst).FullName.ToString());
            resetService9.ResetParameters.Add(typeof(IV2AvgMinInst).FullName.ToString());
            resetService9.ResetParameters.Add(typeof(IV3AvgMinInst).FullName.ToString());
            resetService9.ResetParameters.Add(typeof(IVnAvgMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService9);

            // Minimum counterpart of resetService2. It shares bit 0x0002 with that group.
            IResetService resetService10 = new CResetService();
            resetService10.ResetParameters.Add(typeof(IU12AvgMinInst).FullName.ToString());
            resetService10.ResetParameters.Add(typeof(IU23AvgMinInst).FullName.ToString());
            resetService10.ResetParameters.Add(typeof(IU31AvgMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService10);

            // Minimum counterpart of resetService3. It shares bit 0x0004 with that group.
            IResetService resetService11 = new CResetService();
            resetService11.ResetParameters.Add(typeof(II1AvgMinInst).FullName.ToString());
            resetService11.ResetParameters.Add(typeof(II2AvgMinInst).FullName.ToString());
            resetService11.ResetParameters.Add(typeof(II3AvgMinInst).FullName.ToString());
            resetService11.ResetParameters.Add(typeof(IInAvgMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService11);

            // Single-name frequency minimum. It shares bit 0x0008 with resetService4.
            IResetService resetService12 = new CResetService();
            resetService12.ResetParameters.Add(typeof(IFreqAvgMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService12);

            // Active power minimum. It sets the same 0x0030 pair of bits as resetService5.
            IResetService resetService13 = new CResetService();
            resetService13.ResetParameters.Add(typeof(IP1AvgMinInst).FullName.ToString());
            resetService13.ResetParameters.Add(typeof(IP2AvgMinInst).FullName.ToString());
            resetService13.ResetParameters.Add(typeof(IP3AvgMinInst).FullName.ToString());
            resetService13.ResetParameters.Add(typeof(IPSumAvgMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService13);

            // Reactive power minimum. It sets the same 0x00C0 pair of bits as resetService6.
            IResetService resetService14 = new CResetService();
            resetService14.ResetParameters.Add(typeof(IQ1AvgMinInst).FullName.ToString());
            resetService14.ResetParameters.Add(typeof(IQ2AvgMinInst).FullName.ToString());
            resetService14.ResetParameters.Add(typeof(IQ3AvgMinInst).FullName.ToString());
            resetService14.ResetParameters.Add(typeof(IQSumAvgMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService14);

            // The sum name is listed first here, unlike the other groups. Order inside a group has
            // no effect, because each name is matched on its own and its bits are OR-ed in. The
            // group sets 0x0100 of the average word.
            IResetService resetService15 = new CResetService();
            resetService15.ResetParameters.Add(typeof(ISSumAvgMinInst).FullName.ToString());
            resetService15.ResetParameters.Add(typeof(IS1AvgMinInst).FullName.ToString());
            resetService15.ResetParameters.Add(typeof(IS2AvgMinInst).FullName.ToString());
            resetService15.ResetParameters.Add(typeof(IS3AvgMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService15);

            // Power factor minimum. It shares bit 0x0200 with resetService8.
            IResetService resetService16 = new CResetService();
            resetService16.ResetParameters.Add(typeof(IpF1AvgMinInst).FullName.ToString());
            resetService16.ResetParameters.Add(typeof(IpF2AvgMinInst).FullName.ToString());
            resetService16.ResetParameters.Add(typeof(IpF3AvgMinInst).FullName.ToString());
            resetService16.ResetParameters.Add(typeof(IpFSumAvgMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService16);

            // From here on the groups use names without Avg. They are routed to the instantaneous
            // word, regs[1], written at 0x4E82. This voltage group sets bit 0x0001 of that word.
            IResetService resetService17 = new CResetService();
            resetService17.ResetParameters.Add(typeof(IV1MaxInst).FullName.ToString());
            resetService17.ResetParameters.Add(typeof(IV2MaxInst).FullName.ToString());
            resetService17.ResetParameters.Add(typeof(IV3MaxInst).FullName.ToString());
            resetService17.ResetParameters.Add(typeof(IVnMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService17);

            // Instantaneous U12, U23 and U31 maximum. It sets bit 0x0002 of the instantaneous
            // word.
            IResetService resetService18 = new CResetService();
            resetService18.ResetParameters.Add(typeof(IU12MaxInst).FullName.ToString());
            resetService18.ResetParameters.Add(typeof(IU23MaxInst).FullName.ToString());
            resetService18.ResetParameters.Add(typeof(IU31MaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService18);

            // Instantaneous current maximum. It sets bit 0x0004 of the instantaneous word.
            IResetService resetService19 = new CResetService();
            resetService19.ResetParameters.Add(typeof(II1MaxInst).FullName.ToString());
            resetService19.ResetParameters.Add(typeof(II2MaxInst).FullName.ToString());
            resetService19.ResetParameters.Add(typeof(II3MaxInst).FullName.ToString());
            resetService19.ResetParameters.Add(typeof(IInMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService19);

            // Instantaneous frequency maximum. It sets bit 0x0008 of the instantaneous word.
            IResetService resetService20 = new CResetService();
            resetService20.ResetParameters.Add(typeof(IFreqMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService20);

            // Instantaneous active power maximum. It sets the two-bit value 0x0030 of the
            // instantaneous word.
            IResetService resetService21 = new CResetService();
            resetService21.ResetParameters.Add(typeof(IP1MaxInst).FullName.ToString());
            resetService21.ResetParameters.Add(typeof(IP2MaxInst).FullName.ToString());
            resetService21.ResetParameters.Add(typeof(IP3MaxInst).FullName.ToString());
            resetService21.ResetParameters.Add(typeof(IPSumMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService21);

            // Instantaneous reactive power maximum. It sets 0x00C0 of the instantaneous word.
            IResetService resetService22 = new CResetService();
            resetService22.ResetParameters.Add(typeof(IQ1MaxInst).FullName.ToString());
            resetService22.ResetParameters.Add(typeof(IQ2MaxInst).FullName.ToString());
            resetService22.ResetParameters.Add(typeof(IQ3MaxInst).FullName.ToString());
            resetService22.ResetParameters.Add(typeof(IQSumMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService22);

            // Instantaneous apparent power maximum. It sets bit 0x0100 of the instantaneous word.
            IResetService resetService23 = new CResetService();
            resetService23.ResetParameters.Add(typeof(IS1MaxInst).FullName.ToString());
            resetService23.ResetParameters.Add(typeof(IS2MaxInst).FullName.ToString());
            resetService23.ResetParameters.Add(typeof(IS3MaxInst).FullName.ToString());
            resetService23.ResetParameters.Add(typeof(ISSumMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService23);

            // Instantaneous power factor maximum. It sets bit 0x0200 of the instantaneous word.
            IResetService resetService24 = new CResetService();
            resetService24.ResetParameters.Add(typeof(IpF1MaxInst).FullName.ToString());
            resetService24.ResetParameters.Add(typeof(IpF2MaxInst).FullName.ToString());
            resetService24.ResetParameters.Add(typeof(IpF3MaxInst).FullName.ToString());
            resetService24.ResetParameters.Add(typeof(IpFSumMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService24);

            // Instantaneous voltage minimum. It shares bit 0x0001 with resetService17, so choosing
            // either one yields the same write.
            IResetService resetService25 = new CResetService();
            resetService25.ResetParameters.Add(typeof(IV1MinInst).FullName.ToString());
            resetService25.ResetParameters.Add(typeof(IV2MinInst).FullName.ToString());
            resetService25.ResetParameters.Add(typeof(IV3MinInst).FullName.ToString());
            resetService25.ResetParameters.Add(typeof(IVnMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService25);

            // Instantaneous U minimum. It shares bit 0x0002 with resetService18.
            IResetService resetService26 = new CResetService();
            resetService26.ResetParameters.Add(typeof(IU12MinInst).FullName.ToString());
            resetService26.ResetParameters.Add(typeof(IU23MinInst).FullName.ToString());
            resetService26.ResetParameters.Add(typeof(IU31MinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService26);

            // Instantaneous current minimum. It shares bit 0x0004 with resetService19.
            IResetService resetService27 = new CResetService();
            resetService27.ResetParameters.Add(typeof(II1MinInst).FullName.ToString());
            resetService27.ResetParameters.Add(typeof(II2MinInst).FullName.ToString());
            resetService27.ResetParameters.Add(typeof(II3MinInst).FullName.ToString());
            resetService27.ResetParameters.Add(typeof(IInMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService27);

            // Instantaneous frequency minimum. It shares bit 0x0008 with resetService20.
            IResetService resetService28 = new CResetService();
            resetService28.ResetParameters.Add(typeof(IFreqMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService28);

            // Instantaneous active power minimum. It shares the 0x0030 bits with resetService21.
            IResetService resetService29 = new CResetService();
            resetService29.ResetParameters.Add(typeof(IP1MinInst).FullName.ToString());
            resetService29.ResetParameters.Add(typeof(IP2MinInst).FullName.ToString());
            resetService29.ResetParameters.Add(typeof(IP3MinInst).FullName.ToString());
            resetService29.ResetParameters.Add(typeof(IPSumMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService29);

            // Instantaneous reactive power minimum. It shares the 0x00C0 bits with resetService22.
            IResetService resetService30 = new CResetService();
            resetService30.ResetParameters.Add(typeof(IQ1MinInst).FullName.ToString());
            resetService30.ResetParameters.Add(typeof(IQ2MinInst).FullName.ToString());
            resetService30.ResetParameters.Add(typeof(IQ3MinInst).FullName.ToString());
            resetService30.ResetParameters.Add(typeof(IQSumMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService30);

            // Sum-first ordering again, with no effect on the result. It shares bit 0x0100 with
            // resetService23.
            IResetService resetService31 = new CResetService();
            resetService31.ResetParameters.Add(typeof(ISSumMinInst).FullName.ToString());
            resetService31.ResetParameters.Add(typeof(IS1MinInst).FullName.ToString());
            resetService31.ResetParameters.Add(typeof(IS2MinInst).FullName.ToString());
            resetService31.ResetParameters.Add(typeof(IS3MinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService31);

            // Instantaneous power factor minimum. It shares bit 0x0200 with resetService24.
            IResetService resetService32 = new CResetService();
            resetService32.ResetParameters.Add(typeof(IpF1MinInst).FullName.ToString());
            resetService32.ResetParameters.Add(typeof(IpF2MinInst).FullName.ToString());
            resetService32.ResetParameters.Add(typeof(IpF3MinInst).FullName.ToString());
            resetService32.ResetParameters.Add(typeof(IpFSumMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService32);

            // THDI maximum for the three phases and neutral. It sets bit 0x1000 of the
            // instantaneous word, a bit that has no equivalent in the average word.
            IResetService resetService33 = new CResetService();
            resetService33.ResetParameters.Add(typeof(ITHDI1MaxInst).FullName.ToString());
            resetService33.ResetParameters.Add(typeof(ITHDI2MaxInst).FullName.ToString());
            resetService33.ResetParameters.Add(typeof(ITHDI3MaxInst).FullName.ToString());
            resetService33.ResetParameters.Add(typeof(ITHDInMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService33);

            // THDI minimum. It sets the same 0x1000 bit as resetService33.
            IResetService resetService34 = new CResetService();
            resetService34.ResetParameters.Add(typeof(ITHDI1MinInst).FullName.ToString());
            resetService34.ResetParameters.Add(typeof(ITHDI2MinInst).FullName.ToString());
            resetService34.ResetParameters.Add(typeof(ITHDI3MinInst).FullName.ToString());
            resetService34.ResetParameters.Add(typeof(ITHDInMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService34);

            // Each partial energy counter is its own one-name group, yet all five lead to the same
            // outcome: PARTIAL_ENERGIES_METERS_RESET_VAL written at 0x4E80.
            IResetService resetService35 = new CResetService();
            resetService35.ResetParameters.Add(typeof(IEaPPartialInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService35);

            // Second partial counter group. It produces the same 0x4E80 write as resetService35.
            IResetService resetService36 = new CResetService();
            resetService36.ResetParameters.Add(typeof(IEaNPartialInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService36);

            IResetService resetService37 = new CResetService();
            // Third partial counter group, with the same write at 0x4E80.
            resetService37.ResetParameters.Add(typeof(IEsPartialInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService37);

            IResetService resetService38 = new CResetService();
            // Fourth partial counter group, with the same write at 0x4E80.
            resetService38.ResetParameters.Add(typeof(IErPPartialInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService38);

            IResetService resetService39 = new CResetService();
            // Fifth partial counter group, with the same write at 0x4E80.
            resetService39.ResetParameters.Add(typeof(IErNPartialInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService39);

            #region Metro - Net Register

            // Most groups in this region feed GetCombinationMetroNetMinMax and so end up in the
            // single register at 0x9370 rather than in the 0x4E81 pair. This network THDV maximum
            // sets bit 0x0400 there.
            IResetService resetService40 = new CResetService();
            resetService40.ResetParameters.Add(typeof(INetworkTHDV1MaxInst).FullName.ToString());
            resetService40.ResetParameters.Add(typeof(INetworkTHDV2MaxInst).FullName.ToString());
            resetService40.ResetParameters.Add(typeof(INetworkTHDV3MaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService40);

            // Network THDU maximum. It sets bit 0x0800 of the network register.
            IResetService resetService41 = new CResetService();
            resetService41.ResetParameters.Add(typeof(INetworkTHDU12MaxInst).FullName.ToString());
            resetService41.ResetParameters.Add(typeof(INetworkTHDU23MaxInst).FullName.ToString());
            resetService41.ResetParameters.Add(typeof(INetworkTHDU31MaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService41);

            // Network THDV minimum. It shares bit 0x0400 with resetService40.
            IResetService resetService42 = new CResetService();
            resetService42.ResetParameters.Add(typeof(INetworkTHDV1MinInst).FullName.ToString());
            resetService42.ResetParameters.Add(typeof(INetworkTHDV2MinInst).FullName.ToString());
            resetService42.ResetParameters.Add(typeof(INetworkTHDV3MinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService42);

            // Network THDU minimum. It shares bit 0x0800 with resetService41.
            IResetService resetService43 = new CResetService();
            resetService43.ResetParameters.Add(typeof(INetworkTHDU12MinInst).FullName.ToString());
            resetService43.ResetParameters.Add(typeof(INetworkTHDU23MinInst).FullName.ToString());
            resetService43.ResetParameters.Add(typeof(INetworkTHDU31MinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService43);

            // Line voltage crest factor maximum. It sets bit 0x4000 of the network register.
            IResetService resetService44 = new CResetService();
            resetService44.ResetParameters.Add(typeof(INetworkCrestFactorU12MaxInst).FullName.ToString());
            resetService44.ResetParameters.Add(typeof(INetworkCrestFactorU23MaxInst).FullName.ToString());
            resetService44.ResetParameters.Add(typeof(INetworkCrestFactorU31MaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService44);

            // Line voltage crest factor minimum. It shares bit 0x4000 with resetService44.
            IResetService resetService45 = new CResetService();
            resetService45.ResetParameters.Add(typeof(INetworkCrestFactorU12MinInst).FullName.ToString());
            resetService45.ResetParameters.Add(typeof(INetworkCrestFactorU23MinInst).FullName.ToString());
            resetService45.ResetParameters.Add(typeof(INetworkCrestFactorU31MinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService45);

            // Phase voltage crest factor maximum. It sets bit 0x2000 of the network register.
            IResetService resetService46 = new CResetService();
            resetService46.ResetParameters.Add(typeof(INetworkCrestFactorV1MaxInst).FullName.ToString());
            resetService46.ResetParameters.Add(typeof(INetworkCrestFactorV2MaxInst).FullName.ToString());
            resetService46.ResetParameters.Add(typeof(INetworkCrestFactorV3MaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService46);

            // Phase voltage crest factor minimum. It shares bit 0x2000 with resetService46.
            IResetService resetService47 = new CResetService();
            resetService47.ResetParameters.Add(typeof(INetworkCrestFactorV1MinInst).FullName.ToString());
            resetService47.ResetParameters.Add(typeof(INetworkCrestFactorV2MinInst).FullName.ToString());
            resetService47.ResetParameters.Add(typeof(INetworkCrestFactorV3MinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService47);

            // Although it sits in this region, the current crest factor group is matched by
            // GetCombinationMetrologyMinMaxAvg. It sets bit 0x8000 of the instantaneous word at
            // 0x4E82, not a bit of the network register.
            IResetService resetService48 = new CResetService();
            resetService48.ResetParameters.Add(typeof(ICrestFactorI1MaxInst).FullName.ToString());
            resetService48.ResetParameters.Add(typeof(ICrestFactorI2MaxInst).FullName.ToString());
            resetService48.ResetParameters.Add(typeof(ICrestFactorI3MaxInst).FullName.ToString());
            resetService48.ResetParameters.Add(typeof(ICrestFactorInMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService48);

            // Current crest factor minimum. It sets the same 0x8000 bit of the instantaneous word
            // as resetService48.
            IResetService resetService49 = new CResetService();
            resetService49.ResetParameters.Add(typeof(ICrestFactorI1MinInst).FullName.ToString());
            resetService49.ResetParameters.Add(typeof(ICrestFactorI2MinInst).FullName.ToString());
            resetService49.ResetParameters.Add(typeof(ICrestFactorI3MinInst).FullName.ToString());
            resetService49.ResetParameters.Add(typeof(ICrestFactorInMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService49);

            IResetService resetService50 = new CResetService();
            // Voltage unbalance maximum. It sets bit 0x0001 of the network register at 0x9370.
            resetService50.ResetParameters.Add(typeof(IVunbMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService50);

            IResetService resetService51 = new CResetService();
            // U unbalance maximum. It sets bit 0x0002 of the network register.
            resetService51.ResetParameters.Add(typeof(IUunbMaxInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService51);

            IResetService resetService52 = new CResetService();
            // Voltage unbalance minimum. It shares bit 0x0001 with resetService50.
            resetService52.ResetParameters.Add(typeof(IVunbMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService52);

            IResetService resetService53 = new CResetService();
            // U unbalance minimum. It shares bit 0x0002 with resetService51.
            resetService53.ResetParameters.Add(typeof(IUunbMinInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(resetService53);

            #endregion
        }

        /// <summary>
        /// Reads nothing from the device. The cache entry keyed by Cfg.FinalServiceName receives a
        /// single zero word, and the caller gets an OK result that carries this.ServiceValue under
        /// Cfg.ServiceName.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult retVal;

            // One-element buffer left at its default of zero. This zero word is the whole content
            // handed to the cache for this device.
            UInt16[] vals = new UInt16[1];

            ProtocolModBus.ProtocolModBus prot = this.Protocol as ProtocolModBus.ProtocolModBus;

            SingManager.Instance.CacheMgr.UpdateService(s_dev_name, this.Cfg.FinalServiceName, vals, null);

            // The result is tagged with Cfg.ServiceName, whereas the cache update above is keyed
            // by Cfg.FinalServiceName.
            retVal = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);

            return retVal;
        }

        /// <summary>
        /// Turns the selected reset groups into device writes. Only a CResetServices value is
        /// handled; any other value returns CmdResult code -2 without touching a register. protocol
        /// must be a ProtocolModBus, because every Write here and in the helpers goes through an
        /// as-cast of it. service should be a ServiceModBusCfg, since that cast result is what each
        /// Write receives.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult retVal;
            ProtocolModBus.ProtocolModBus prot = protocol as ProtocolModBus.ProtocolModBus;

            // Modbus view of the service configuration, passed to each mask write. UnlockRegister
            // and SaveRegister make the same cast from service themselves.
            ServiceModBusCfg serviceModBus = service as ServiceModBusCfg;

            // Gestion écriture d'un reset
            if (value is CResetServices)
            {
                // Three accumulators start at zero, and a zero mask later means the matching write
                // is skipped. The partial counters take one word for 0x4E80, the metrology pair
                // takes two words (average, then instantaneous) for 0x4E81, and the network mask
                // takes one word for 0x9370.
                UInt16[] registerValuePartialCounters = new UInt16[1] { 0 };
                UInt16[] registerValueMinMax = new UInt16[2] { 0, 0 };
                UInt16[] registerValueMetroNetMinMax = new UInt16[1] { 0 };


                // Every name of every selected group goes to all three helpers. Each helper
                // ignores names outside its own table, and no name appears in two tables, so a
                // name sets bits in at most one accumulator. Example: selecting resetService and
                // resetService13 gives an average word of 0x0001 | 0x0030 = 0x0031, an
                // instantaneous word of 0 and zero for the other masks.
                CResetServices resetService = (CResetServices)value;
                foreach (IResetService selectedservice in resetService.SelectedValues)
                {
                    foreach (string resetparameter in selectedservice.ResetParameters)
                    {
                        GetCombinationPartialCounters(registerValuePartialCounters, resetparameter);
                        GetCombinationMetrologyMinMaxAvg(registerValueMinMax, resetparameter);
                        GetCombinationMetroNetMinMax(registerValueMetroNetMinMax, resetparameter);
                    }
                }

                // Unlock runs first and gates everything after it. If it fails or returns null, no
                // mask is written and its result goes back to the caller. With an empty selection
                // all masks stay zero, so after a successful unlock no mask is written, yet the
                // save and reset still follow.
                retVal = UnlockRegister(s_dev_name, service, null, protocol);

                if (retVal != null && retVal.Success == true)
                {
                    // A zero partial mask skips this write and leaves retVal holding the unlock
                    // result, so the checks that follow still see success.
                    if (registerValuePartialCounters[0] != 0x0)
                    {
                        retVal = prot.Write(s_dev_name, serviceModBus, PARTIAL_ENERGIES_METERS_RESET_ADDR, registerValuePartialCounters);
                    }

                    // Both words go out in one two-register write at 0x4E81. It is sent when
                    // either word is nonzero, so a zero word is written alongside a nonzero one;
                    // for example, a THDI-only selection sends average 0x0000 and instantaneous
                    // 0x1000.
                    if (retVal != null && retVal.Success == true && (registerValueMinMax[0] != 0x0 || registerValueMinMax[1] != 0x0))
                        retVal = prot.Write(s_dev_name, serviceModBus, PARTIAL_ENERGIES_METERS_RESET_ADDR + 1, registerValueMinMax);

                    // The network mask goes to its own fixed address, 0x9370, and is the last of
                    // the mask writes. It is skipped when an earlier write failed or when the mask
                    // is zero.
                    if (retVal != null && retVal.Success == true && registerValueMetroNetMinMax[0] != 0x0)
                        retVal = prot.Write(s_dev_name, serviceModBus, 0x9370, registerValueMetroNetMinMax);
                }

                // A mask is written only after the writes before it succeeded, so retVal here is the
                // first failure, or success when the unlock and every write succeeded. Save and
                // restart only follow when that result succeeded.
                if (retVal != null && retVal.Success == true)
                {
                    // SaveRegister also sends the reset command once the save succeeds. A
                    // successful return therefore means the unlock, every needed mask write, the
                    // save and the reset all succeeded.
                    retVal = SaveRegister(s_dev_name, service, value, protocol);
                }

            }

            else
            {
                // Values that are not reset selections are refused with code -2; no unlock, mask
                // write or save is attempted.
                retVal = new CmdResult(s_dev_name, service.ServiceName, -2);
            }
            return retVal;
        }

        /// <summary>
        /// Bits of the average min/max word, the first of the two words written at 0x4E81.
        /// GetCombinationMetrologyMinMaxAvg builds it. The maximum and minimum of one quantity
        /// share a bit.
        /// </summary>
        public enum ResetMinMaxAvg
        {
            AvgMinMax4V = 0x0001,
            AvgMinMax3U = 0x0002,
            AvgMinMax4I = 0x0004,
            AvgMinMaxF = 0x0008,
            /// <summary>
            /// Two bits combined, 0x0010 + 0x0020 = 0x0030, so any active power selection sets both
            /// b4 and b5.
            /// </summary>
            AvgMinMaxP = 0x0010 + 0x0020,
            /// <summary>
            /// Two bits combined, 0x0040 + 0x0080 = 0x00C0.
            /// </summary>
            AvgMinMaxQ = 0x0040 + 0x0080,
            AvgMinMaxS = 0x00100,
            AvgMinMaxPF = 0x0200,
            AvgMinMaxALL = 0xFFFF,

        }

        /// <summary>
        /// Bits of the instantaneous min/max word, the second word, written at 0x4E82. The low bits
        /// match ResetMinMaxAvg position for position; THDI (0x1000) and current crest factor
        /// (0x8000) occur only in this word.
        /// </summary>
        public enum ResetMinMaxInst
        {
            InstMinMax4V = 0x0001,
            InstMinMax3U = 0x0002,
            InstMinMax4I = 0x0004,
            InstMinMaxF = 0x0008,
            InstMinMaxP = 0x0010 + 0x0020,
            /// <summary>
            /// Written in short hex, but equal to 0x00C0, the same value as AvgMinMaxQ.
            /// </summary>
            InstMinMaxQ = 0x40 + 0x80,
            InstMinMaxS = 0x00100,
            InstMinMaxPF = 0x0200,
            InstMinMaxTHD4I = 0x1000,
            /// <summary>
            /// Top bit of the word. OR-ing it into regs[1] keeps the result at or below 0xFFFF, so
            /// the conversion back to UInt16 stays in range.
            /// </summary>
            InstMinMaxCFI = 0x8000,
            InstMinMaxALL = 0xFFFF,
        }

        /// <summary>
        /// Bits of the single network register at 0x9370, built by GetCombinationMetroNetMinMax.
        /// Values such as 0x0001 and 0x0002 also appear in the other enums, but each enum feeds a
        /// different register word, so they never combine.
        /// </summary>
        public enum ResetMetroNetMinMaxInst
        {
            InstMinMaxVunb = 0x0001,
            InstMinMaxUunb = 0x0002,

            /// <summary>
            /// THD and crest factor bits sit at b10, b11, b13 and b14, that is 0x0400, 0x0800,
            /// 0x2000 and 0x4000.
            /// </summary>
            InstMinMaxTHD4V = 0x0400,
            InstMinMaxTHD3U = 0x0800,
            InstMinMaxCFV = 0x2000,
            InstMinMaxCFU = 0x4000,
            InstMinMaxALL = 0xFFFF,
        }

        /// <summary>
        /// Adds one name's bits to regs and never clears any, so bits from several names
        /// accumulate. Names containing Avg go into regs[0] through ResetMinMaxAvg, and the
        /// instantaneous names go into regs[1] through ResetMinMaxInst. regs needs at least two
        /// elements; WriteServiceForced passes the two-word min/max buffer. The checks are
        /// independent ifs, so a name that matches none leaves regs unchanged. Each OR is done in
        /// int and converted back; both operands are at most 0xFFFF, so Convert.ToUInt16 stays in
        /// range.
        /// </summary>
        private void GetCombinationMetrologyMinMaxAvg(UInt16[] regs, string serviceTypeFullName)
        {
            //	Bit b0  Min/Max average Voltage V1, V2, V3, Vn                                          0x0001
            if (serviceTypeFullName == typeof(IV1AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IV2AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IV3AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IVnAvgMaxInst).FullName
            || serviceTypeFullName == typeof(IV1AvgMinInst).FullName
            || serviceTypeFullName == typeof(IV2AvgMinInst).FullName
            || serviceTypeFullName == typeof(IV3AvgMinInst).FullName
            || serviceTypeFullName == typeof(IVnAvgMinInst).FullName)
                regs[0] = Convert.ToUInt16(regs[0] | (int)ResetMinMaxAvg.AvgMinMax4V);

            //	Bit b1  Min/Max average Voltage U12, U23, U31                                           0x0002
            if (serviceTypeFullName == typeof(IU12AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IU23AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IU31AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IU12AvgMinInst).FullName
            || serviceTypeFullName == typeof(IU23AvgMinInst).FullName
            || serviceTypeFullName == typeof(IU31AvgMinInst).FullName)
                regs[0] = Convert.ToUInt16(regs[0] | (int)ResetMinMaxAvg.AvgMinMax3U);

            //	Bit b2  Min/Max average Currents 1 to 3                                                 0x0004
            if (serviceTypeFullName == typeof(II1AvgMaxInst).FullName
            || serviceTypeFullName == typeof(II2AvgMaxInst).FullName
            || serviceTypeFullName == typeof(II3AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IInAvgMaxInst).FullName
            || serviceTypeFullName == typeof(II1AvgMinInst).FullName
            || serviceTypeFullName == typeof(II2AvgMinInst).FullName
            || serviceTypeFullName == typeof(II3AvgMinInst).FullName
            || serviceTypeFullName == typeof(IInAvgMinInst).FullName)
                regs[0] = Convert.ToUInt16(regs[0] | (int)ResetMinMaxAvg.AvgMinMax4I);

            //	Bit b3  Min/Max average Frequency                                                       0x0008
            if (serviceTypeFullName == typeof(IFreqAvgMaxInst).FullName
            || serviceTypeFullName == typeof(IFreqAvgMinInst).FullName)
                regs[0] = Convert.ToUInt16(regs[0] | (int)ResetMinMaxAvg.AvgMinMaxF);

            //	Bits b4-b5  Min/Max average Active Powers P1 to P3, Psum                                0x0010 0x0020
            if (serviceTypeFullName == typeof(IP1AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IP2AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IP3AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IPSumAvgMaxInst).FullName
            || serviceTypeFullName == typeof(IP1AvgMinInst).FullName
            || serviceTypeFullName == typeof(IP2AvgMinInst).FullName
            || serviceTypeFullName == typeof(IP3AvgMinInst).FullName
            || serviceTypeFullName == typeof(IPSumAvgMinInst).FullName)
                regs[0] = Convert.ToUInt16(regs[0] | (int)ResetMinMaxAvg.AvgMinMaxP);

            //	Bits b6-b7  Min/Max average Reactive Powers Q1 to Q3, Qsum                              0x0040 0x0080
            if (serviceTypeFullName == typeof(IQ1AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IQ2AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IQ3AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IQSumAvgMaxInst).FullName
            || serviceTypeFullName == typeof(IQ1AvgMinInst).FullName
            || serviceTypeFullName == typeof(IQ2AvgMinInst).FullName
            || serviceTypeFullName == typeof(IQ3AvgMinInst).FullName
            || serviceTypeFullName == typeof(IQSumAvgMinInst).FullName)
                regs[0] = Convert.ToUInt16(regs[0] | (int)ResetMinMaxAvg.AvgMinMaxQ);

            //	Bit b8  Min/Max average Apparent Powers S1 to S3, Ssum                                  0x0100
            if (serviceTypeFullName == typeof(IS1AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IS2AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IS3AvgMaxInst).FullName
            || serviceTypeFullName == typeof(ISSumAvgMaxInst).FullName
            || serviceTypeFullName == typeof(IS1AvgMinInst).FullName
            || serviceTypeFullName == typeof(IS2AvgMinInst).FullName
            || serviceTypeFullName == typeof(IS3AvgMinInst).FullName
            || serviceTypeFullName == typeof(ISSumAvgMinInst).FullName)
                regs[0] = Convert.ToUInt16(regs[0] | (int)ResetMinMaxAvg.AvgMinMaxS);

            //	Bit b9  Min/Max average PowerFactor, PF1 to PF3, PFsum                                  0x0200
            if (serviceTypeFullName == typeof(IpF1AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IpF2AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IpF3AvgMaxInst).FullName
            || serviceTypeFullName == typeof(IpFSumAvgMaxInst).FullName
            || serviceTypeFullName == typeof(IpF1AvgMinInst).FullName
            || serviceTypeFullName == typeof(IpF2AvgMinInst).FullName
            || serviceTypeFullName == typeof(IpF3AvgMinInst).FullName
            || serviceTypeFullName == typeof(IpFSumAvgMinInst).FullName)
                regs[0] = Convert.ToUInt16(regs[0] | (int)ResetMinMaxAvg.AvgMinMaxPF);

            //	Bit b0  Min/Max instantaneous Voltage V1, V2, V3, Vn                                    0x0001
            if (serviceTypeFullName == typeof(IV1MaxInst).FullName
            || serviceTypeFullName == typeof(IV2MaxInst).FullName
            || serviceTypeFullName == typeof(IV3MaxInst).FullName
            || serviceTypeFullName == typeof(IVnMaxInst).FullName
            || serviceTypeFullName == typeof(IV1MinInst).FullName
            || serviceTypeFullName == typeof(IV2MinInst).FullName
            || serviceTypeFullName == typeof(IV3MinInst).FullName
            || serviceTypeFullName == typeof(IVnMinInst).FullName)
                regs[1] = Convert.ToUInt16(regs[1] | (int)ResetMinMaxInst.InstMinMax4V);

            //	Bit b1  Min/Max instantaneous Voltage U12, U23, U31                                     0x0002
            if (serviceTypeFullName == typeof(IU12MaxInst).FullName
            || serviceTypeFullName == typeof(IU23MaxInst).FullName
            || serviceTypeFullName == typeof(IU31MaxInst).FullName
            || serviceTypeFullName == typeof(IU12MinInst).FullName
            || serviceTypeFullName == typeof(IU23MinInst).FullName
            || serviceTypeFullName == typeof(IU31MinInst).FullName)
                regs[1] = Convert.ToUInt16(regs[1] | (int)ResetMinMaxInst.InstMinMax3U);

            //	Bit b2  Min/Max instantaneous Currents 1 to 3                                           0x0004
            if (serviceTypeFullName == typeof(II1MaxInst).FullName
            || serviceTypeFullName == typeof(II2MaxInst).FullName
            || serviceTypeFullName == typeof(II3MaxInst).FullName
            || serviceTypeFullName == typeof(IInMaxInst).FullName
            || serviceTypeFullName == typeof(II1MinInst).FullName
            || serviceTypeFullName == typeof(II2MinInst).FullName
            || serviceTypeFullName == typeof(II3MinInst).FullName
            || serviceTypeFullName == typeof(IInMinInst).FullName)
                regs[1] = Convert.ToUInt16(regs[1] | (int)ResetMinMaxInst.InstMinMax4I);

            //	Bit b3  Min/Max instantaneous Frequency                                                 0x0008
            if (serviceTypeFullName == typeof(IFreqMaxInst).FullName
            || serviceTypeFullName == typeof(IFreqMinInst).FullName)
                regs[1] = Convert.ToUInt16(regs[1] | (int)ResetMinMaxInst.InstMinMaxF);

            //	Bits b4-b5  Min/Max instantaneous Active Powers P1 to P3, Psum                          0x0010 0x0020
            if (serviceTypeFullName == typeof(IP1MaxInst).FullName
            || serviceTypeFullName == typeof(IP2MaxInst).FullName
            || serviceTypeFullName == typeof(IP3MaxInst).FullName
            || serviceTypeFullName == typeof(IPSumMaxInst).FullName
            || serviceTypeFullName == typeof(IP1MinInst).FullName
            || serviceTypeFullName == typeof(IP2MinInst).FullName
            || serviceTypeFullName == typeof(IP3MinInst).FullName
            || serviceTypeFullName == typeof(IPSumMinInst).FullName)
                regs[1] = Convert.ToUInt16(regs[1] | (int)ResetMinMaxInst.InstMinMaxP);

            //	Bits b6-b7  Min/Max instantaneous Reactive Powers Q1 to Q3, Qsum                        0x0040 0x0080
            if (serviceTypeFullName == typeof(IQ1MaxInst).FullName
            || serviceTypeFullName == typeof(IQ2MaxInst).FullName
            || serviceTypeFullName == typeof(IQ3MaxInst).FullName
            || serviceTypeFullName == typeof(IQSumMaxInst).FullName
            || serviceTypeFullName == typeof(IQ1MinInst).FullName
            || serviceTypeFullName == typeof(IQ2MinInst).FullName
            || serviceTypeFullName == typeof(IQ3MinInst).FullName
            || serviceTypeFullName == typeof(IQSumMinInst).FullName)
                regs[1] = Convert.ToUInt16(regs[1] | (int)ResetMinMaxInst.InstMinMaxQ);

            //	Bit b8  Min/Max instantaneous Apparent Powers S1 to S3, Ssum                            0x0100
            if (serviceTypeFullName == typeof(IS1MaxInst).FullName
            || serviceTypeFullName == typeof(IS2MaxInst).FullName
            || serviceTypeFullName == typeof(IS3MaxInst).FullName
            || serviceTypeFullName == typeof(ISSumMaxInst).FullName
            || serviceTypeFullName == typeof(IS1MinInst).FullName
            || serviceTypeFullName == typeof(IS2MinInst).FullName
            || serviceTypeFullName == typeof(IS3MinInst).FullName
            || serviceTypeFullName == typeof(ISSumMinInst).FullName)
                regs[1] = Convert.ToUInt16(regs[1] | (int)ResetMinMaxInst.InstMinMaxS);

            //	Bit b9  Min/Max instantaneous PowerFactor, PF1 to PF3, PFsum                            0x0200
            if (serviceTypeFullName == typeof(IpF1MaxInst).FullName
            || serviceTypeFullName == typeof(IpF2MaxInst).FullName
            || serviceTypeFullName == typeof(IpF3MaxInst).FullName
            || serviceTypeFullName == typeof(IpFSumMaxInst).FullName
            || serviceTypeFullName == typeof(IpF1MinInst).FullName
            || serviceTypeFullName == typeof(IpF2MinInst).FullName
            || serviceTypeFullName == typeof(IpF3MinInst).FullName
            || serviceTypeFullName == typeof(IpFSumMinInst).FullName)
                regs[1] = Convert.ToUInt16(regs[1] | (int)ResetMinMaxInst.InstMinMaxPF);

            //	Bit b12 Min/Max instantaneous Load Meter THDI 1 to 3, THDIn                             0x1000
            if (serviceTypeFullName == typeof(ITHDI1MaxInst).FullName
            || serviceTypeFullName == typeof(ITHDI2MaxInst).FullName
            || serviceTypeFullName == typeof(ITHDI3MaxInst).FullName
            || serviceTypeFullName == typeof(ITHDInMaxInst).FullName
            || serviceTypeFullName == typeof(ITHDI1MinInst).FullName
            || serviceTypeFullName == typeof(ITHDI2MinInst).FullName
            || serviceTypeFullName == typeof(ITHDI3MinInst).FullName
            || serviceTypeFullName == typeof(ITHDInMinInst).FullName)
                regs[1] = Convert.ToUInt16(regs[1] | (int)ResetMinMaxInst.InstMinMaxTHD4I);

            // Bit b15 Min/Max instantaneous Crest Factor I1, I2, I3 and IN                              0x8000
            if (serviceTypeFullName == typeof(ICrestFactorI1MaxInst).FullName
            || serviceTypeFullName == typeof(ICrestFactorI2MaxInst).FullName
            || serviceTypeFullName == typeof(ICrestFactorI3MaxInst).FullName
            || serviceTypeFullName == typeof(ICrestFactorInMaxInst).FullName
            || serviceTypeFullName == typeof(ICrestFactorI1MinInst).FullName
            || serviceTypeFullName == typeof(ICrestFactorI2MinInst).FullName
            || serviceTypeFullName == typeof(ICrestFactorI3MinInst).FullName
            || serviceTypeFullName == typeof(ICrestFactorInMinInst).FullName)
                regs[1] = Convert.ToUInt16(regs[1] | (int)ResetMinMaxInst.InstMinMaxCFI);
        }

        /// <summary>
        /// Same accumulation for the network register: regs[0] collects ResetMetroNetMinMaxInst
        /// bits by OR, so several selections combine. For example, a THDV maximum group plus a Vunb
        /// group gives 0x0400 | 0x0001 = 0x0401. The maximum and minimum of one quantity share a
        /// bit, and names from the metrology or partial tables match nothing here.
        /// </summary>
        private void GetCombinationMetroNetMinMax(UInt16[] regs, string serviceTypeFullName)
        {
            //	Bit b0	Min/Max instantaneous Voltage Unbalance Vunb                                0x0001
            if (serviceTypeFullName == typeof(IVunbMaxInst).FullName
            || serviceTypeFullName == typeof(IVunbMinInst).FullName)
                regs[0] = Convert.ToUInt16(regs[0] | (int)ResetMetroNetMinMaxInst.InstMinMaxVunb);

            //	Bit b1	Min/Max instantaneous Voltage Unbalance Uunb                                0x0002
            if (serviceTypeFullName == typeof(IUunbMaxInst).FullName
            || serviceTypeFullName == typeof(IUunbMinInst).FullName)
                regs[0] = Convert.ToUInt16(regs[0] | (int)ResetMetroNetMinMaxInst.InstMinMaxUunb);

            // Bit b10	Min/Max instantaneous Network THDV1, THDV2 and THDV3	0x0400
            if (serviceTypeFullName == typeof(INetworkTHDV1MaxInst).FullName
            || serviceTypeFullName == typeof(INetworkTHDV2MaxInst).FullName
            || serviceTypeFullName == typeof(INetworkTHDV3MaxInst).FullName
            || serviceTypeFullName == typeof(INetworkTHDV1MinInst).FullName
            || serviceTypeFullName == typeof(INetworkTHDV2MinInst).FullName
            || serviceTypeFullName == typeof(INetworkTHDV3MinInst).FullName)
                regs[0] = Convert.ToUInt16(regs[0] | (int)ResetMetroNetMinMaxInst.InstMinMaxTHD4V);

            // Bit b11	Min/Max instantaneous Min/Max Network THDU12, THDU23 and THDU31	0x0800
            if (serviceTypeFullName == typeof(INetworkTHDU12MaxInst).FullName
            || serviceTypeFullName == typeof(INetworkTHDU23MaxInst).FullName
            || serviceTypeFullName == typeof(INetworkTHDU31MaxInst).FullName
            || serviceTypeFullName == typeof(INetworkTHDU12MinInst).FullName
            || serviceTypeFullName == typeof(INetworkTHDU23MinInst).FullName
            || serviceTypeFullName == typeof(INetworkTHDU31MinInst).FullName)
                regs[0] = Convert.ToUInt16(regs[0] | (int)ResetMetroNetMinMaxInst.InstMinMaxTHD3U);

            // Bit b13	Min/Max instantaneous Min/Max Crest Factor V1, V2 and V3	0x2000
            if (serviceTypeFullName == typeof(INetworkCrestFactorV1MaxInst).FullName
            || serviceTypeFullName == typeof(INetworkCrestFactorV2MaxInst).FullName
            || serviceTypeFullName == typeof(INetworkCrestFactorV3MaxInst).FullName
            || serviceTypeFullName == typeof(INetworkCrestFactorV1MinInst).FullName
            || serviceTypeFullName == typeof(INetworkCrestFactorV2MinInst).FullName
            || serviceTypeFullName == typeof(INetworkCrestFactorV3MinInst).FullName)
                regs[0] = Convert.ToUInt16(regs[0] | (int)ResetMetroNetMinMaxInst.InstMinMaxCFV);

            // Bit b14 Min/Max instantaneous Crest Factor U12, U23 and U31
            if (serviceTypeFullName == typeof(INetworkCrestFactorU12MaxInst).FullName
            || serviceTypeFullName == typeof(INetworkCrestFactorU23MaxInst).FullName
            || serviceTypeFullName == typeof(INetworkCrestFactorU31MaxInst).FullName
            || serviceTypeFullName == typeof(INetworkCrestFactorU12MinInst).FullName
            || serviceTypeFullName == typeof(INetworkCrestFactorU23MinInst).FullName
            || serviceTypeFullName == typeof(INetworkCrestFactorU31MinInst).FullName)
                regs[0] = Convert.ToUInt16(regs[0] | (int)ResetMetroNetMinMaxInst.InstMinMaxCFU);
        }

        /// <summary>
        /// Only membership matters: any of the five partial energy names sets regs[0], and every
        /// other name leaves it as it was. The word therefore stays 0 unless at least one partial
        /// group was selected, which is what lets WriteServiceForced skip the 0x4E80 write.
        /// </summary>
        private void GetCombinationPartialCounters(UInt16[] regs, string serviceTypeFullName)
        {
            if (serviceTypeFullName == typeof(IEaPPartialInst).FullName
            || serviceTypeFullName == typeof(IEaNPartialInst).FullName
            || serviceTypeFullName == typeof(IEsPartialInst).FullName
            || serviceTypeFullName == typeof(IErPPartialInst).FullName
            || serviceTypeFullName == typeof(IErNPartialInst).FullName)
            {
                // Plain assignment, not OR. When several partial groups are selected the word is
                // set again to the same constant, so its final value is
                // PARTIAL_ENERGIES_METERS_RESET_VAL either way.
                regs[0] = PARTIAL_ENERGIES_METERS_RESET_VAL;

            }
        }

        /// <summary>
        /// Unlock the UNLOCK register.
        /// </summary>
        protected ICmdResult UnlockRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult retVal = null;
            ProtocolModBus.ProtocolModBus prot = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg mbCfg = service as ServiceModBusCfg;


            // Two words starting at UNLOCK_REGISTER_ADDRESS: the unlock key, then a zero. They are
            // sent in one Write call.
            UInt16[] toWrite = new UInt16[2]
                    {
                        UNLOCK_REGISTER_VAL,
                        0x0
                    };

            // The Write result, including null, is returned unchanged. WriteServiceForced treats
            // null the same as a failure and then writes nothing further.
            retVal = prot.Write(s_dev_name, mbCfg, UNLOCK_REGISTER_ADDRESS, toWrite);

            return retVal;
        }



        /// <summary>
        /// Sends SAVE_VALUE to the command register, then chains into ResetDevice only if that
        /// write succeeded. On failure or null, the save result is returned and no reset command is
        /// sent. value is only passed along to ResetDevice.
        /// </summary>
        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult retVal = null;
            ProtocolModBus.ProtocolModBus prot = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg mbCfg = service as ServiceModBusCfg;

            UInt16[] regContent = new UInt16[1]
                    {
                        SAVE_VALUE
                    };

            retVal = prot.Write(s_dev_name, mbCfg, SAVE_REGISTER_ADDRESS, regContent);

            // The reset goes out only after a confirmed save, so a failed save leaves the device
            // without the reset command, and the caller sees the save error.
            if (retVal != null && retVal.Success == true)
            {
                retVal = ResetDevice(s_dev_name, service, value, protocol);
            }

            return retVal;
        }

        /// <summary>
        /// Writes RESET_VALUE to SAVE_REGISTER_ADDRESS, the same register the save uses. It is
        /// reached from SaveRegister after a successful save, and its Write result is returned as
        /// is, becoming the final result of WriteServiceForced.
        /// </summary>
        protected ICmdResult ResetDevice(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult retVal = null;
            ProtocolModBus.ProtocolModBus prot = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg mbCfg = service as ServiceModBusCfg;

            UInt16[] regContent = new UInt16[1]
                    {
                        RESET_VALUE
                    };

            retVal = prot.Write(s_dev_name, mbCfg, SAVE_REGISTER_ADDRESS, regContent);

            return retVal;
        }

    }
}
