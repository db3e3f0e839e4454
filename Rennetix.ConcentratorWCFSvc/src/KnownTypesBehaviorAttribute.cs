using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Rennetix.ConcentratorWCFSvc
{
    /// <summary>
    /// Puts a KnownTypesSerializerBehavior on the operations of the concentrator contracts, so the
    /// values behind ICmdResult, CValue, IDiagnosticResult and object parameters travel. Mono's
    /// WCF drops ServiceKnownType for synchronous operations and reads only the attributes of
    /// operations, so the host gets it here while it validates; an operation's own behaviours
    /// are being enumerated then, so each one serves the others of its contract. A client calls
    /// Apply on its endpoint before it creates its channel.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class KnownTypesBehaviorAttribute : Attribute, IOperationBehavior
    {
        public static void Apply(ServiceEndpoint endpoint)
        {
            Apply(endpoint.Contract.Operations, null);
        }

        private static void Apply(IEnumerable<OperationDescription> operations, OperationDescription validated)
        {
            foreach (OperationDescription operation in operations.Where(op => op != validated && op.Behaviors.Find<KnownTypesSerializerBehavior>() == null))
            {
                operation.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                operation.Behaviors.Add(new KnownTypesSerializerBehavior(operation));
            }
        }

        public void Validate(OperationDescription operationDescription)
        {
            Apply(operationDescription.DeclaringContract.Operations, operationDescription);
        }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
        }
    }
}
