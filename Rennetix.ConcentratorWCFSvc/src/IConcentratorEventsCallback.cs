using System.ServiceModel;
using Rennetix.Services;
using Rennetix.Services.Diagnostic;

namespace Rennetix.ConcentratorWCFSvc
{
    /// <summary>
    /// What the concentrator service calls back on a registered client. The calls are one-way: a
    /// notifier thread does not wait for the client to handle them.
    /// </summary>
    public interface IConcentratorEventsCallback
    {
        [OperationContract(IsOneWay = true)]
        void NotifyServiceValueChanged(string s_device, string s_service, CValue new_value);

        [OperationContract(IsOneWay = true)]
        void NotifyDiagnosticEvent(IDiagnostic new_value);
    }
}
