/*
 * Base for harmonic rank values read over Modbus. It creates a CHarmonicRanks service value and a
 * ModBusValue, reads a register offset and a rank count from XML attributes, and answers which
 * harmonic services each power system type offers. The rank-to-register table and the conversion
 * are left to derived classes such as DirisValueHarmonicsIPMD: its constructor fills
 * m_AddressRankTable up to m_RanksCount, and its UpdateServiceValue adds m_Offset to each
 * position.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Exception;
using Rennetix.Services.Quality;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDHarmonics : DirisValuePMDMetrology
    {

        public const string XML_ATTR_OFFSET = "Offset";
        public const string XML_ATTR_RANKS_COUNT = "RanksCount";

        /// <summary>
        /// Maps each harmonic rank to its register position; it stays null until a derived
        /// constructor sets it.
        /// </summary>
        protected Dictionary<ushort, ushort> m_AddressRankTable;
        /// <summary>
        /// Register offset added to every rank position, and the highest rank in the table; both
        /// stay 0 when their attribute is missing.
        /// </summary>
        protected ushort m_Offset = 0;
        protected ushort m_RanksCount = 0;

        public DirisValuePMDHarmonics(XElement xml_node_param)
            : base(xml_node_param)
        {
            SetServiceValue(new CHarmonicRanks(),param : null);

            m_protoValue = new ModBusValue();

            if (xml_node_param != null)
            {
                // ushort Offset
                var node_attr = xml_node_param.Attribute(XML_ATTR_OFFSET);
                if (node_attr != null)
                {
                    // On a parse failure TryParse sets m_Offset to 0.
                    if (!UInt16.TryParse(node_attr.Value, out m_Offset))
                    {
                        // parsing fails
                    }
                }
                else
                {
                    // there is no offset attribute, the default offset is used
                }
                // ushort RanksCount
                var node_attr2 = xml_node_param.Attribute(XML_ATTR_RANKS_COUNT);
                if (node_attr2 != null)
                {
                    Int32 A;
                    // A text that is not a number keeps 0, while a number outside 0 to 65535 makes
                    // Convert.ToUInt16 throw OverflowException and stops construction.
                    if (!Int32.TryParse(node_attr2.Value, out A))
                    {
                        // parsing fails, the default ranks count is used
                    }
                    else
                    {
                        m_RanksCount = Convert.ToUInt16(A);
                    }
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Single phase offers I1 and V1; single with neutral offers I1 and U12; split single
        /// offers I1, I2, IN, U12, V1 and V2. Three-phase and _3B offer three currents and three
        /// line-to-line voltages, and three-phase with neutral adds IN, V1 and V2. The split-phase
        /// types offer every service, and Null or any unknown type offers none.
        /// </summary>
        protected override bool GetServiceAvailablity(ushort loadType, Type serviceType)
        {
            var isAvalable = false;

            switch (loadType)
            {
                case (ushort)PowerSystemType.Null:
                    isAvalable = false;
                    break;

                case (ushort)PowerSystemType.Single:
                    if ((serviceType == typeof(IHarmonicRanksI1Inst)) || (serviceType == typeof(IHarmonicRanksV1Inst)))
                    {
                        isAvalable = true;
                    }
                    break;

                case (ushort)PowerSystemType.Single_N:
                    if ((serviceType == typeof(IHarmonicRanksI1Inst)) || (serviceType == typeof(IHarmonicRanksU12Inst)))
                    {
                        isAvalable = true;
                    }
                    break;

                case (ushort)PowerSystemType.Split_Single:
                    if ((serviceType == typeof(IHarmonicRanksI1Inst)) || (serviceType == typeof(IHarmonicRanksI2Inst)) ||
                        (serviceType == typeof(IHarmonicRanksINInst)) || (serviceType == typeof(IHarmonicRanksU12Inst)) ||
                        (serviceType == typeof(IHarmonicRanksV1Inst)) || (serviceType == typeof(IHarmonicRanksV2Inst)))
                    {
                        isAvalable = true;
                    }
                    break;

                case (ushort)PowerSystemType.Three:
                case (ushort)PowerSystemType._3B:
                    if ((serviceType == typeof(IHarmonicRanksI1Inst)) || (serviceType == typeof(IHarmonicRanksI2Inst)) ||
                        (serviceType == typeof(IHarmonicRanksI3Inst)) || (serviceType == typeof(IHarmonicRanksU12Inst)) ||
                        (serviceType == typeof(IHarmonicRanksU23Inst)) || (serviceType == typeof(IHarmonicRanksU31Inst)))
                    {
                        isAvalable = true;
                    }
                    break;

                case (ushort)PowerSystemType.Three_N:
                    if ((serviceType == typeof(IHarmonicRanksI1Inst)) || (serviceType == typeof(IHarmonicRanksI2Inst)) ||
                        (serviceType == typeof(IHarmonicRanksI3Inst)) || (serviceType == typeof(IHarmonicRanksINInst)) ||
                        (serviceType == typeof(IHarmonicRanksU12Inst)) || (serviceType == typeof(IHarmonicRanksU23Inst)) ||
                        (serviceType == typeof(IHarmonicRanksU31Inst)) || (serviceType == typeof(IHarmonicRanksV1Inst)) ||
                        (serviceType == typeof(IHarmonicRanksV2Inst)))
                    {
                        isAvalable = true;
                    }
                    break;


                case (ushort)PowerSystemType.Split_1_Phase:
                case (ushort)PowerSystemType.Split_1_Phase_N:
                    isAvalable = true;
                    break;

                case (ushort)PowerSystemType.Split_3P_4W:
                    isAvalable = true;
                    break;
            }

            return isAvalable;
        }

        /// <summary>
        /// Service value updated
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }

    }
}
