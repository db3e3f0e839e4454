/*
 * Picks one 16-bit register out of a Modbus register block, turns it into a THD percentage on a
 * CTHD service value, and decides which THD services each network type code exposes. The XML
 * constructor reads an optional Offset attribute that selects the register, and without it the
 * first register is used. Each update divides that register by 10.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Metrology;

namespace Rennetix.DirisDevice
{
    public class DirisValueTHD : DirisValueMetrology
    {
        

        /// <summary>
        /// Name of the XML attribute holding the register index read by the constructor.
        /// </summary>
        public const string XML_ATTR_OFFSET = "Offset";

        protected Dictionary<ushort, ushort> m_AddressRankTable;

        /// <summary>
        /// Index into ValueAsRegisters used by every update, which stays 0 unless the XML sets it.
        /// </summary>
        protected ushort m_Offset = 0;

        public DirisValueTHD(XElement xml_node_param) : base(xml_node_param)
        {
            this.m_serviceValue = new CTHD();
            this.m_protoValue = new ModBusValue();
            // A null node or a missing Offset attribute leaves the offset at 0.
            if (xml_node_param != null)
            {
                XAttribute tmpAttibute = xml_node_param.Attribute(XML_ATTR_OFFSET);
                if (tmpAttibute != null)
                {
                    // On a failed parse TryParse writes 0 to the out field, so a value such as
                    // "abc", "-1" or "70000" also sets the offset to 0.
                    if (!UInt16.TryParse(tmpAttibute.Value, out this.m_Offset))
                    {
                    }
                }
                else
                {
                }
            }
            else
            {
            }
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // An absent or empty register block leaves Percent unchanged from the last update.
            // Otherwise the offset must lie inside the block: with registers 12, 57, 30 and offset
            // 1, Percent becomes 5.7.
            if (((m_protoValue as ModBusValue).ValueAsRegisters != null) && ((m_protoValue as ModBusValue).ValueAsRegisters.Count() > 0))
            {
                (m_serviceValue as CTHD).Percent = Convert.ToDouble((m_protoValue as ModBusValue).ValueAsRegisters[this.m_Offset]) / 10.0;
            }
        }

        protected override bool GetServiceAvailablity(ushort networkType, Type serviceType)
        {
            bool retValue = false;
            // Code 0 exposes the I1 and V1 THD, 1 the I1 and U12 THD, and 2 and 3 the I1, I2, I3,
            // U12, U23 and U31 THD. Codes 4 and 5 accept any type, and other codes accept none.
            switch (networkType)
            {
                case 0: // 1p/1w + n
                    if (
                        (serviceType == typeof(IHarmonicsTHDI1Inst)) ||
                        (serviceType == typeof(IHarmonicsTHDV1Inst))
                        )
                    {
                        retValue = true;
                    }
                    break;
                case 1: // 1p/1w
                    if (
                        (serviceType == typeof(IHarmonicsTHDI1Inst)) ||
                        (serviceType == typeof(IHarmonicsTHDU12Inst))
                        )
                    {
                        retValue = true;
                    }
                    break;
                case 2: // 1p/2w + n
                    if (
                        (serviceType == typeof(IHarmonicsTHDI1Inst)) ||
                        (serviceType == typeof(IHarmonicsTHDI2Inst)) ||
                        (serviceType == typeof(IHarmonicsTHDI3Inst)) ||
                        (serviceType == typeof(IHarmonicsTHDU12Inst)) ||
                        (serviceType == typeof(IHarmonicsTHDU23Inst)) ||
                        (serviceType == typeof(IHarmonicsTHDU31Inst))
                        )
                    {
                        retValue = true;
                    }
                    break;
                case 3: // 1p/2w
                    if (
                        (serviceType == typeof(IHarmonicsTHDI1Inst)) ||
                        (serviceType == typeof(IHarmonicsTHDI2Inst)) ||
                        (serviceType == typeof(IHarmonicsTHDI3Inst)) ||
                        (serviceType == typeof(IHarmonicsTHDU12Inst)) ||
                        (serviceType == typeof(IHarmonicsTHDU23Inst)) ||
                        (serviceType == typeof(IHarmonicsTHDU31Inst))
                        )
                    {
                        retValue = true;
                    }
                    break;
                case 4: // 3p/3w + n
                    retValue = true;
                    break;
                case 5: // 3p/4w
                    retValue = true;
                    break;
                default:
                    break;
            }
            return retValue;
        }
    }
}
