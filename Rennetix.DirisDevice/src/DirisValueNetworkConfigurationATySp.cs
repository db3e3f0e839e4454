/*
 * Converts the device's network configuration between Modbus holding registers and a
 * CSectionContentNetworkATyS object, in both directions. ReadServiceForced reads m_Length
 * registers starting at m_Address and decodes fourteen of them, through the Get... decoder
 * methods, into the object held in m_serviceValue. WriteServiceForced encodes the same fields with
 * the Get...Value methods and sends them as three contiguous groups at offsets 0, 8 and 15. An
 * optional UnlockRegister call runs before the groups and SaveRegister runs after them. Each
 * decoder and encoder pair is virtual; an override must change both sides of a pair, or a value
 * read and written back no longer round-trips.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Xml.Linq;
using Rennetix.DirisDevice.Helpers;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Register offsets used below are relative to m_Address, and the same layout is assumed for
    /// reading and writing, so a change to one side's offsets must be mirrored in the other.
    /// </summary>
    public class DirisValueNetworkConfigurationATySp : DirisValueATySPConfiguration
    {
        public DirisValueNetworkConfigurationATySp(XElement xml_node_param)
            : base(xml_node_param)
        {
            // m_serviceValue is allocated once here; ReadServiceForced overwrites its fields in
            // place rather than creating a new object on each read.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkATyS();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;

            // Protocol must be a ProtocolModBus, because the as-cast result is dereferenced below
            // without a null check.
            ProtocolModBus.ProtocolModBus m = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentNetworkATyS regView = m_serviceValue as CSectionContentNetworkATyS;

            // The decoding below indexes up to values[18], so m_Length must be at least 19; a
            // shorter array throws IndexOutOfRangeException.
            ushort[] values = m.ReadOperation(
                m_Address,
                m_Length, null);

            if (null != values)
            {
                // Offsets 6, 7 and 12 to 14 are read but not decoded; the decoded offsets match
                // the three write groups in WriteServiceForced (0–5, 8–11, 15–18).
                regView.NetworkType = GetNetworkType(values[0]);
                regView.NeutralDetection = GetSwitchNeutral(values[1]);
                regView.PhaseRotation = GetSwitchPhaseRotation(values[2]);
                // Nominal voltage is taken as the raw register number with no scaling, e.g. a
                // register value of 400 gives 400.
                regView.NominalVolatge = (int)values[3];
                regView.NominalFrequency = GetSwitchFNom(values[4]);
                regView.SourceApplication = GetSwitchSourceApplication(values[5]);
                regView.SourcePriority = GetSwitchPriority(values[8]);
                regView.TestOnLoadPriority = GetSwitchTestOnLoadPriority(values[9]);
                regView.ExternalOnLoadPriority = GetSwitchExternalOnLoadPriority(values[10]);
                regView.ManualRetransfer = GetSwitchManualRetransfer(values[11]);
                regView.LCDControllerBacklight = GetSwitchBacklight(values[15]);
                // The CT primary ratio is also copied unscaled, while the secondary is decoded
                // from its own code on the next line.
                regView.CTRatioPrimary = (int)values[16];
                regView.CTRatioSecondary = GetCTSecondary(values[17]);
                regView.Source1Set = GetSwitchInvertSource(values[18]);

                // The success result carries ServiceValue, whose fields have just been refreshed
                // from the registers.
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // On a null read regView keeps the values from the previous successful read, or
                // its initial state, and the caller gets ERR_DEV_UNABLE_TO_EXECUTE.
                result = new CmdResult(s_dev_name, Cfg.ServiceName,
                    DeviceErr.ERR_DEV_UNABLE_TO_EXECUTE,
                    string.Format("Unable to read the data"));
            }

            return result;
        }

        /// <summary>
        /// Writes the three register groups in order and stops at the first group that fails, but
        /// only when an unlock is required. With REQUIRED_NO every group is sent even if an earlier
        /// one failed, and SaveRegister runs only if none of the writes failed.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            // Only obj is null-checked; protocol must be a ProtocolModBus for m.Write to be called
            // without a null dereference.
            ProtocolModBus.ProtocolModBus m = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg cfgSMB = service as ServiceModBusCfg;
            CSectionContentNetworkATyS obj = value as CSectionContentNetworkATyS;

            if (null != obj)
            {
                // When an unlock is required, its result gates every write after it: a failed
                // unlock leaves result failed, so no register group is sent.
                if (m_IsUnlockRequired == (int)DriverFormat.REQUIRED_YES)
                {
                    result = UnlockRegister(s_dev_name, cfgSMB, obj, protocol);
                }

                // If m_IsUnlockRequired holds neither REQUIRED_YES nor REQUIRED_NO, result stays
                // null, nothing is written and the method ends with ERR_INVALID_PARAM.
                if (m_IsUnlockRequired == (int)DriverFormat.REQUIRED_NO
                    || (null != result && result.Success))
                {
                    // First group: six consecutive registers at m_Address, the same fields that
                    // ReadServiceForced takes from values[0] to values[5].
                    const ushort _allWriteLength = 6;
                    ushort[] data = new ushort[_allWriteLength];
                    data[0] = GetNetworkTypeValue(obj.NetworkType);
                    data[1] = GetSwitchNeutralValue(obj.NeutralDetection);
                    data[2] = GetSwitchPhaseRotationValue(obj.PhaseRotation);
                    // Narrowing cast: the voltage has to fit 0–65535; in an unchecked context,
                    // 65536 would be sent as 0.
                    data[3] = (ushort)(obj.NominalVolatge);
                    data[4] = GetNominalFrequencyValue(obj.NominalFrequency);
                    data[5] = GetSwitchSourceApplicationValue(obj.SourceApplication);
                    // This write always replaces result, so under REQUIRED_YES the unlock result
                    // no longer counts from here on.
                    result = m.Write(s_dev_name, cfgSMB, m_Address, data);

                    if (m_IsUnlockRequired == (int)DriverFormat.REQUIRED_NO
                        || (null != result && result.Success))
                    {
                        data = new ushort[] {
                                GetSwitchPriorityValue(obj.SourcePriority),
                                GetSwitchTestOnLoadPriorityValue(obj.TestOnLoadPriority),
                                GetSwitchExternalOnLoadPriorityValue(obj.ExternalOnLoadPriority),
                                GetManualRetransferValue(obj.ManualRetransfer)
                            };
                        // The second group starts at offset 8, which leaves offsets 6 and 7
                        // unwritten.
                        ICmdResult groupResult = m.Write(s_dev_name, cfgSMB, (ushort)(m_Address + 8), data);
                        // groupResult is adopted only while result is still successful, so the
                        // first failure is the one kept; e.g. under REQUIRED_NO, if group 1 fails
                        // and group 2 succeeds, result stays the group-1 failure.
                        if (null != result && result.Success)
                        {
                            result = groupResult;
                        }
                    }

                    if (m_IsUnlockRequired == (int)DriverFormat.REQUIRED_NO
                        || (null != result && result.Success))
                    {
                        data = new ushort[] {
                                GetBacklightValue(obj.LCDControllerBacklight),
                                (ushort)obj.CTRatioPrimary,
                                GetCTSecondaryValue(obj.CTRatioSecondary),
                                GetSwitchInvertSourceValue(obj.Source1Set)
                            };
                        // The third group starts at offset 15, which leaves offsets 12 to 14
                        // unwritten.
                        ICmdResult groupResult = m.Write(s_dev_name, cfgSMB, (ushort)(m_Address + 15), data);
                        if (null != result && result.Success)
                        {
                            result = groupResult;
                        }
                    }
                }
                // Its result becomes the method's result, so a failed save is reported even though
                // all three groups were written.
                if (null != result && result.Success)
                {
                    result = SaveRegister(s_dev_name, service, value, protocol);
                }
                else
                {
                    // Any failure, whether from the unlock or from a write, is replaced by a
                    // generic ERR_INVALID_PARAM, so the caller does not receive the specific write
                    // error.
                    result = new CmdResult(s_dev_name,
                        service.ServiceName, Error.ERR_INVALID_PARAM);
                }
            }
            else
            {
                // This branch covers a null value and any value that is not a
                // CSectionContentNetworkATyS.
                result = new CmdResult(s_dev_name,
                    service.ServiceName, Error.ERR_INVALID_PARAM);
            }

            return result;
        }

        /// <summary>
        /// Codes 0–8 map one to one onto the nine network types; any other code reads as the code-0
        /// type, so an out-of-range register looks the same as a real 0.
        /// </summary>
        protected virtual NetworkType GetNetworkType(ushort regVal)
        {
            switch (regVal)
            {
                case 0:
                    return NetworkType.F3PH4WWYEG;
                case 1:
                    return NetworkType.F3PH4WDELTA;
                case 2:
                    return NetworkType.F3PH3WDELTAG;
                case 3:
                    return NetworkType.F3PH3WDELTA;
                case 4:
                    return NetworkType.FSINGLEPG;
                case 5:
                    return NetworkType.FI1PHNDG;
                case 6:
                    return NetworkType.FSINGLEP;
                case 7:
                    return NetworkType.FI1PH;
                case 8:
                    return NetworkType.FI1PHN;
                default:
                    return NetworkType.F3PH4WWYEG;
            }
        }

        /// <summary>
        /// Codes 0, 1 and 2 map to right, left and absent; an unknown code reads as NEUTRAL_RIGHT,
        /// the code-0 member.
        /// </summary>
        protected virtual SwitchNeutral GetSwitchNeutral(ushort regVal)
        {
            switch (regVal)
            {
                case 0:
                    return SwitchNeutral.NEUTRAL_RIGHT;
                case 1:
                    return SwitchNeutral.NEUTRAL_LEFT;
                case 2:
                    return SwitchNeutral.ABSENT;
                default:
                    return SwitchNeutral.NEUTRAL_RIGHT;
            }
        }

        protected virtual SwitchPhaseRotation GetSwitchPhaseRotation(ushort regVal)
        {
            switch (regVal)
            {
                case 0:
                    return SwitchPhaseRotation.L123;
                case 1:
                    return SwitchPhaseRotation.L132;
                case 2:
                    return SwitchPhaseRotation.L321;
                default:
                    return SwitchPhaseRotation.L123;
            }
        }

        /// <summary>
        /// Only two codes are known; a register outside 0–1 is reported as 50 Hz rather than as an
        /// error.
        /// </summary>
        protected virtual SwitchFNom GetSwitchFNom(ushort regVal)
        {
            switch (regVal)
            {
                case 0:
                    return SwitchFNom.F_50Hz;
                case 1:
                    return SwitchFNom.F_60Hz;
            }
            return SwitchFNom.F_50Hz;
        }

        protected virtual SwitchSourceApplication GetSwitchSourceApplication(ushort regVal)
        {
            switch (regVal)
            {
                case 0:
                    return SwitchSourceApplication.MAINS_OPERATION;
                case 1:
                    return SwitchSourceApplication.MAN_OPERATION;
            }

            return SwitchSourceApplication.MAINS_OPERATION;
        }

        /// <summary>
        /// Codes 0–2 are decoded; an unknown code reads as SOURCE_ALTERNANCE, which
        /// GetSwitchPriorityValue writes back as 0.
        /// </summary>
        protected virtual SwitchPriority GetSwitchPriority(ushort regVal)
        {
            switch (regVal)
            {
                case 0:
                    return SwitchPriority.SOURCE_ALTERNANCE;
                case 1:
                    return SwitchPriority.SOURCE_AUTO;
                case 2:
                    return SwitchPriority.SOURCE_N_PRIORITY;
                default:
                    return SwitchPriority.SOURCE_ALTERNANCE;
            }
        }

        protected virtual SwitchTestOnLoadPriority GetSwitchTestOnLoadPriority(ushort regVal)
        {
            switch (regVal)
            {
                case 0:
                    return SwitchTestOnLoadPriority.NO_PRIORITY;
                case 1:
                    return SwitchTestOnLoadPriority.PRIORITY;
            }

            return SwitchTestOnLoadPriority.NO_PRIORITY;
        }

        protected virtual SwitchExternalOnLoadPriority GetSwitchExternalOnLoadPriority(ushort regVal)
        {
            switch (regVal)
            {
                case 0:
                    return SwitchExternalOnLoadPriority.NO_PRIORITY;
                case 1:
                    return SwitchExternalOnLoadPriority.PRIORITY;
            }

            return SwitchExternalOnLoadPriority.NO_PRIORITY;
        }

        protected virtual SwitchManualRetransfer GetSwitchManualRetransfer(ushort regVal)
        {
            switch (regVal)
            {
                case 0:
                    return SwitchManualRetransfer.AUTO;
                case 1:
                    return SwitchManualRetransfer.MANUAL;
            }

            return SwitchManualRetransfer.AUTO;
        }

        /// <summary>
        /// Unlike most decoders here, an unknown code falls back to ON (code 1) rather than to the
        /// code-0 member, while GetBacklightValue falls back to 0.
        /// </summary>
        protected virtual SwitchBacklight GetSwitchBacklight(ushort regVal)
        {
            switch (regVal)
            {
                case 0:
                    return SwitchBacklight.OFF;
                case 1:
                    return SwitchBacklight.ON;
                case 2:
                    return SwitchBacklight.AUTO;
                default:
                    return SwitchBacklight.ON;
            }
        }

        /// <summary>
        /// The register holds the secondary rating as a literal ampere value (1 or 5), not an
        /// index; any other value, including 0, reads as CT_1A.
        /// </summary>
        protected virtual CTSecondary GetCTSecondary(ushort regVal)
        {
            switch (regVal)
            {
                case 1:
                    return CTSecondary.CT_1A;
                case 5:
                    return CTSecondary.CT_5A;
            }
            return CTSecondary.CT_1A;
        }

        /// <summary>
        /// 0 reads as DIRECT and 1 as INVERTED; an unknown value also reads as DIRECT.
        /// </summary>
        protected virtual SwitchInvertSource GetSwitchInvertSource(ushort regVal)
        {
            switch (regVal)
            {
                case 0:
                    return SwitchInvertSource.DIRECT;
                case 1:
                    return SwitchInvertSource.INVERTED;
            }
            return SwitchInvertSource.DIRECT;
        }

        /// <summary>
        /// Exact inverse of GetNetworkType for the nine known types, e.g. FI1PH encodes to 7 and
        /// decodes back to FI1PH; an unmapped member writes 0.
        /// </summary>
        protected virtual ushort GetNetworkTypeValue(NetworkType nwtype)
        {
            switch (nwtype)
            {
                case NetworkType.F3PH4WWYEG:
                    return 0;
                case NetworkType.F3PH4WDELTA:
                    return 1;
                case NetworkType.F3PH3WDELTAG:
                    return 2;
                case NetworkType.F3PH3WDELTA:
                    return 3;
                case NetworkType.FSINGLEPG:
                    return 4;
                case NetworkType.FI1PHNDG:
                    return 5;
                case NetworkType.FSINGLEP:
                    return 6;
                case NetworkType.FI1PH:
                    return 7;
                case NetworkType.FI1PHN:
                    return 8;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The cases are listed out of code order, but they invert GetSwitchNeutral exactly: ABSENT
        /// 2, NEUTRAL_RIGHT 0, NEUTRAL_LEFT 1.
        /// </summary>
        protected virtual ushort GetSwitchNeutralValue(SwitchNeutral neutral) {
            switch(neutral) {
                case SwitchNeutral.ABSENT:
                    return 2;
                case SwitchNeutral.NEUTRAL_RIGHT:
                    return 0;
                case SwitchNeutral.NEUTRAL_LEFT:
                    return 1;
                default:
                    return 0;
            }
        }

        protected virtual ushort GetSwitchPhaseRotationValue(SwitchPhaseRotation rotate)
        {
            switch (rotate)
            {
                case SwitchPhaseRotation.L123:
                    return 0;
                case SwitchPhaseRotation.L132:
                    return 1;
                case SwitchPhaseRotation.L321:
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Inverse of GetSwitchFNom, e.g. F_60Hz writes 1; an unmapped member writes 0.
        /// </summary>
        protected virtual ushort GetNominalFrequencyValue(SwitchFNom fnom) {
            switch (fnom)
            {
                case SwitchFNom.F_50Hz:
                    return 0;
                case SwitchFNom.F_60Hz:
                    return 1;
            }

            return 0;
        }

        protected virtual ushort GetSwitchSourceApplicationValue(SwitchSourceApplication appType)
        {
            switch (appType)
            {
                case SwitchSourceApplication.MAINS_OPERATION:
                    return 0;
                case SwitchSourceApplication.MAN_OPERATION:
                    return 1;
            }

            return 0;
        }

        /// <summary>
        /// Inverse of GetSwitchPriority for its three members, e.g. SOURCE_N_PRIORITY writes 2; an
        /// unmapped member writes 0.
        /// </summary>
        protected virtual ushort GetSwitchPriorityValue(SwitchPriority swpriority)
        {
            switch (swpriority)
            {
                case SwitchPriority.SOURCE_ALTERNANCE:
                    return 0;
                case SwitchPriority.SOURCE_AUTO:
                    return 1;
                case SwitchPriority.SOURCE_N_PRIORITY:
                    return 2;
                default:
                    return 0;
            }
        }

        protected virtual ushort GetSwitchTestOnLoadPriorityValue(SwitchTestOnLoadPriority TOLPriority)
        {
            switch (TOLPriority)
            {
                case SwitchTestOnLoadPriority.NO_PRIORITY:
                    return 0;
                case SwitchTestOnLoadPriority.PRIORITY:
                    return 1;
            }

            return 0;
        }

        protected virtual ushort GetSwitchExternalOnLoadPriorityValue(SwitchExternalOnLoadPriority EOLPriority)
        {
            switch (EOLPriority)
            {
                case SwitchExternalOnLoadPriority.NO_PRIORITY:
                    return 0;
                case SwitchExternalOnLoadPriority.PRIORITY:
                    return 1;
            }

            return 0;
        }

        protected virtual ushort GetManualRetransferValue(SwitchManualRetransfer retransfer)
        {
            switch (retransfer)
            {
                case SwitchManualRetransfer.AUTO:
                    return 0;
                case SwitchManualRetransfer.MANUAL:
                    return 1;
            }

            return 0;
        }

        /// <summary>
        /// Inverse of GetSwitchBacklight for its three members, e.g. AUTO writes 2; an unmapped
        /// member writes 0.
        /// </summary>
        protected virtual ushort GetBacklightValue(SwitchBacklight backlight)
        {
            switch (backlight)
            {
                case SwitchBacklight.ON:
                    return 1;
                case SwitchBacklight.OFF:
                    return 0;
                case SwitchBacklight.AUTO:
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Writes the ampere value itself rather than an index, e.g. CT_5A sends 5, which
        /// GetCTSecondary decodes back to CT_5A.
        /// </summary>
        protected virtual ushort GetCTSecondaryValue(CTSecondary ctsec)
        {
            switch (ctsec)
            {
                case CTSecondary.CT_1A:
                    return 1;
                case CTSecondary.CT_5A:
                    return 5;
            }

            return 1;
        }

        /// <summary>
        /// 0 is DIRECT and 1 is INVERTED, matching GetSwitchInvertSource; an unmapped member writes
        /// 0.
        /// </summary>
        protected virtual ushort GetSwitchInvertSourceValue(SwitchInvertSource invSrc)
        {
            switch (invSrc)
            {
                case SwitchInvertSource.DIRECT:
                    return 0;
                case SwitchInvertSource.INVERTED:
                    return 1;
            }

            return 0;
        }
    }
}
