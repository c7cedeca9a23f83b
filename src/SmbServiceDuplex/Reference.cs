namespace JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex {
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/JaldeMex.Automation.SoMachineBasic.C" +
        "ommunication.SoMachineWcfContracts.Models")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ProjectState : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Idle = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Busy = 1,
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/JaldeMex.Automation.SoMachineBasic.C" +
        "ommunication.SoMachineWcfContracts.Models")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ResponseCode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ok = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SoMachineOneGuidNotFound = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SoMachineBasicGuidNotFound = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PendingOperation = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotSupported = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SoMachineBasicApplicationNotStarted = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaxSoMachineBasicInstanceReached = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SoMachineBasicApplicationNotFound = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        M221TypeNotFound = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProjectFileAlreadyOpen = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProjectFileNotFound = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProjectFileAccessDenied = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProjectFileInvalid = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ProjectFileReadonly = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ApplicationBusy = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CannotExecuteOperation = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 30,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="SmbServiceDuplex.ISmbServiceDuplex", CallbackContract=typeof(JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex.ISmbServiceDuplexCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface ISmbServiceDuplex {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/Connect", ReplyAction="http://tempuri.org/ISmbServiceDuplex/ConnectResponse")]
        bool Connect(System.Guid smbId, int pid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/Disconnect", ReplyAction="http://tempuri.org/ISmbServiceDuplex/DisconnectResponse")]
        bool Disconnect(System.Guid smbId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/IsAlive", ReplyAction="http://tempuri.org/ISmbServiceDuplex/IsAliveResponse")]
        bool IsAlive(System.Guid smbId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/NotifyProjectSaved", ReplyAction="http://tempuri.org/ISmbServiceDuplex/NotifyProjectSavedResponse")]
        void NotifyProjectSaved(System.Guid smbId, JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex.ResponseCode responseCode, string projectFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/NotifyProjectDirty", ReplyAction="http://tempuri.org/ISmbServiceDuplex/NotifyProjectDirtyResponse")]
        void NotifyProjectDirty(System.Guid smbId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/NotifyClientClosed", ReplyAction="http://tempuri.org/ISmbServiceDuplex/NotifyClientClosedResponse")]
        void NotifyClientClosed(System.Guid smbId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/NotifyOpenProjectResult", ReplyAction="http://tempuri.org/ISmbServiceDuplex/NotifyOpenProjectResultResponse")]
        void NotifyOpenProjectResult(System.Guid smbId, System.Guid correlationId, JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex.ResponseCode responseCode, string projectFileFullPath, string deviceType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/NotifyCreateProjectResult", ReplyAction="http://tempuri.org/ISmbServiceDuplex/NotifyCreateProjectResultResponse")]
        void NotifyCreateProjectResult(System.Guid smbId, System.Guid correlationId, JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex.ResponseCode responseCode, string projectFileFullPath, string deviceName);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ISmbServiceDuplexCallback {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/SaveProject", ReplyAction="http://tempuri.org/ISmbServiceDuplex/SaveProjectResponse")]
        JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex.ResponseCode SaveProject();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/SaveProjectAs", ReplyAction="http://tempuri.org/ISmbServiceDuplex/SaveProjectAsResponse")]
        JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex.ResponseCode SaveProjectAs(System.IO.FileInfo tmpFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/CloseProject", ReplyAction="http://tempuri.org/ISmbServiceDuplex/CloseProjectResponse")]
        JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex.ResponseCode CloseProject();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/GetDeviceType", ReplyAction="http://tempuri.org/ISmbServiceDuplex/GetDeviceTypeResponse")]
        string GetDeviceType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/ChangeDeviceType", ReplyAction="http://tempuri.org/ISmbServiceDuplex/ChangeDeviceTypeResponse")]
        JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex.ResponseCode ChangeDeviceType(string newDeviceType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/GetProjectState", ReplyAction="http://tempuri.org/ISmbServiceDuplex/GetProjectStateResponse")]
        JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex.ProjectState GetProjectState();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISmbServiceDuplex/ShowDevice", ReplyAction="http://tempuri.org/ISmbServiceDuplex/ShowDeviceResponse")]
        bool ShowDevice();
    }
}
