/*
 * Reports which tests are running on the switch by reading a Modbus register block and decoding
 * its first word as a bit field into a list of SwitchTestInProgress flags. The list is stored on
 * the CSwitchTestInProgress object created in the constructor and returned as ServiceValue. A
 * failed read returns error code -4.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueTestInProgressATySP : DirisValueATySPConfiguration
    {
        #region constructor
        public DirisValueTestInProgressATySP(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = (ProtocolModBusValue)new ModBusValueList();
            m_serviceValue = new CSwitchTestInProgress();
        }
        #endregion

        #region methods implemented from parent
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] array;

            var ProtocolModBus = base.Protocol as ProtocolModBus.ProtocolModBus;
            var testInProgressConfig = m_serviceValue as CSwitchTestInProgress;

            array = ProtocolModBus.ReadOperation(m_Address, m_Length, null);
            if (array != null)
            {
                // A new list replaces the previous one on each successful read.
                testInProgressConfig.TestInProgress = GetTestInProgress(array[0]);
                result = new CmdResultOK(s_dev_name, base.Cfg.ServiceName, ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, base.Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return result;
        }

        /// <summary>
        /// Each of the low four bits adds one entry, in bit order: 1 OnLoad, 2 OffLoad, 4 Extended,
        /// 8 LSBT. For example, 5 yields OnLoad and Extended, 0 yields an empty list, and higher
        /// bits are ignored.
        /// </summary>
        private List<SwitchTestInProgress> GetTestInProgress(ushort currentTestInProgress)
        {
            List<SwitchTestInProgress> result = new List<SwitchTestInProgress>();

            if ((currentTestInProgress & 1) == 1)
                result.Add(SwitchTestInProgress.OnLoad);
            if ((currentTestInProgress & 2) == 2)
                result.Add(SwitchTestInProgress.OffLoad);
            if ((currentTestInProgress & 4) == 4)
                result.Add(SwitchTestInProgress.Extended);
            if ((currentTestInProgress & 8) == 8)
                result.Add(SwitchTestInProgress.LSBT);

            return result;
        }
        #endregion
    }
}
