namespace Fenvovio.ServerIT.Services.InputFacade {
    using System;
    using System.Collections.Generic;
    
    
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://fenvovio.com/ServerIT.Services.InputFacade", ConfigurationName="Fenvovio.ServerIT.Services.InputFacade.IDataRecord")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public interface IDataRecord {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://fenvovio.com/ServerIT.Services.InputFacade/IDataRecord/InsertDataSamplesBy" +
            "Ref", ReplyAction="http://fenvovio.com/ServerIT.Services.InputFacade/IDataRecord/InsertDataSamplesByRef" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvovio.ServerIT.Services.InputFacade.SystemFault), Action="http://fenvovio.com/ServerIT.Services.InputFacade/IDataRecord/InsertDataSamplesByRe" +
            "fSystemFaultFault", Name="SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvovio.ServerIT.Services.InputFacade.OperationFault), Action="http://fenvovio.com/ServerIT.Services.InputFacade/IDataRecord/InsertDataSamplesBy" +
            "RefOperationFaultFault", Name="OperationFault")]
        int InsertDataSamplesByRef(string serviceName, System.Collections.Generic.List<DataRecordByRef> records);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DataRecordClient : System.ServiceModel.ClientBase<IDataRecord>, IDataRecord {
        
        public DataRecordClient() {
        }
        
        public DataRecordClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DataRecordClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataRecordClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataRecordClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int InsertDataSamplesByRef(string serviceName, System.Collections.Generic.List<DataRecordByRef> records) {
            return base.Channel.InsertDataSamplesByRef(serviceName, records);
        }
    }
    
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://fenvovio.com/ServerIT.Services.InputFacade", ConfigurationName="Fenvovio.ServerIT.Services.InputFacade.IServiceManagement")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public interface IServiceManagement {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://fenvovio.com/ServerIT.Services.InputFacade/IServiceManagement/InsertLog" +
            "s", ReplyAction="http://fenvovio.com/ServerIT.Services.InputFacade/IServiceManagement/InsertLog" +
            "sResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvovio.ServerIT.Services.InputFacade.OperationFault), Action="http://fenvovio.com/ServerIT.Services.InputFacade/IServiceManagement/InsertLog" +
            "sOperationFaultFault", Name="OperationFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvovio.ServerIT.Services.InputFacade.SystemFault), Action="http://fenvovio.com/ServerIT.Services.InputFacade/IServiceManagement/InsertLog" +
            "sSystemFaultFault", Name="SystemFault")]
        int InsertLogs(string serviceName, System.Collections.Generic.List<LogRecord> records);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://fenvovio.com/ServerIT.Services.InputFacade/IServiceManagement/InsertLog", ReplyAction="http://fenvovio.com/ServerIT.Services.InputFacade/IServiceManagement/InsertLog" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvovio.ServerIT.Services.InputFacade.SystemFault), Action="http://fenvovio.com/ServerIT.Services.InputFacade/IServiceManagement/InsertLog" +
            "SystemFaultFault", Name="SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvovio.ServerIT.Services.InputFacade.OperationFault), Action="http://fenvovio.com/ServerIT.Services.InputFacade/IServiceManagement/InsertLog" +
            "OperationFaultFault", Name="OperationFault")]
        bool InsertLog(string serviceName, LogRecord record);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServiceManagementClient : System.ServiceModel.ClientBase<IServiceManagement>, IServiceManagement {
        
        public ServiceManagementClient() {
        }
        
        public ServiceManagementClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceManagementClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceManagementClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceManagementClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int InsertLogs(string serviceName, System.Collections.Generic.List<LogRecord> records) {
            return base.Channel.InsertLogs(serviceName, records);
        }
        
        public bool InsertLog(string serviceName, LogRecord record) {
            return base.Channel.InsertLog(serviceName, record);
        }
    }
}
