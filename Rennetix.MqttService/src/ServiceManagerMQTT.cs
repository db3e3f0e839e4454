/*
 * Keeps one process-wide instance that builds and starts a diagnostic community member on Start
 * and stops it on Stop; Stop before any Start does nothing.
 */
using Ixvetia.Framework.Communities.Diagnostic;
using Ixvetia.Framework.Communities.Diagnostic.Strategies;
using System.Reflection;

namespace Rennetix.MqttService
{
    public class ServiceManagerMQTT
    {
        private static ServiceManagerMQTT _instance = new ServiceManagerMQTT();
        private DiagnosticCommunityMember _diagnostic;

        public static ServiceManagerMQTT Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Private so the eagerly created static instance stays the only one.
        /// </summary>
        private ServiceManagerMQTT()
        {
        }

        public void Start()
        {
            // The strategy is bound to this assembly and the name "ras-dcs".
            _diagnostic = new DiagnosticCommunityMember(new DefaultDiagnosticCommunityMemberStrategy(Assembly.GetExecutingAssembly(), "ras-dcs"));
            _diagnostic.Start();
        }

        public void Stop()
        {
            if (_diagnostic != null)
            {
                _diagnostic.Stop();
            }
        }
    }
}
