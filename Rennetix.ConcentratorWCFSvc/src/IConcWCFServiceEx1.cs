using System;
using System.ServiceModel;
using Rennetix.Services.Diagnostic;

namespace Rennetix.ConcentratorWCFSvc
{
    /// <summary>
    /// The concentrator service with its diagnostics; clients open their channel on this contract.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IConcentratorEventsCallback))]
    public interface IConcWCFServiceEx1 : IConcWCFService
    {
        [OperationContract, KnownTypesBehavior]
        bool RegisterForDiagnostic(Type diag_type);

        [OperationContract, KnownTypesBehavior]
        bool UnRegisterForDiagnostic(Type diag_type);

        [OperationContract, KnownTypesBehavior]
        IDiagnosticResult ReadDiagnostic(Type diagnosticType, string deviceId);
    }
}
