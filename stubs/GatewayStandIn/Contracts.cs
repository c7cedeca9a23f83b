// Stand-in for the gateway service: its side of the contracts it serves to the program (the program's client code was generated from them).
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts
{
    [DataContract(Namespace = Models.Namespace)]
    public enum ProjectState
    {
        [EnumMember] Idle = 0,
        [EnumMember] Busy = 1,
    }

    [DataContract(Namespace = Models.Namespace)]
    public enum ResponseCode
    {
        [EnumMember] Ok = 0,
        [EnumMember] SoMachineOneGuidNotFound = 1,
        [EnumMember] SoMachineBasicGuidNotFound = 2,
        [EnumMember] PendingOperation = 3,
        [EnumMember] NotSupported = 4,
        [EnumMember] SoMachineBasicApplicationNotStarted = 5,
        [EnumMember] MaxSoMachineBasicInstanceReached = 6,
        [EnumMember] SoMachineBasicApplicationNotFound = 7,
        [EnumMember] M221TypeNotFound = 10,
        [EnumMember] ProjectFileAlreadyOpen = 11,
        [EnumMember] ProjectFileNotFound = 12,
        [EnumMember] ProjectFileAccessDenied = 13,
        [EnumMember] ProjectFileInvalid = 14,
        [EnumMember] ProjectFileReadonly = 15,
        [EnumMember] ApplicationBusy = 16,
        [EnumMember] CannotExecuteOperation = 20,
        [EnumMember] Unknown = 30,
    }

    internal static class Models
    {
        public const string Namespace = "http://schemas.datacontract.org/2004/07/JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models";
    }

    [ServiceContract(Namespace = "http://tempuri.org/", ConfigurationName = "SmbServiceDuplex.ISmbServiceDuplex", CallbackContract = typeof(ISmbServiceDuplexCallback), SessionMode = SessionMode.Required)]
    public interface ISmbServiceDuplex
    {
        [OperationContract] bool Connect(Guid smbId, int pid);
        [OperationContract] bool Disconnect(Guid smbId);
        [OperationContract] bool IsAlive(Guid smbId);
        [OperationContract] void NotifyProjectSaved(Guid smbId, ResponseCode responseCode, string projectFilePath);
        [OperationContract] void NotifyProjectDirty(Guid smbId);
        [OperationContract] void NotifyClientClosed(Guid smbId);
        [OperationContract] void NotifyOpenProjectResult(Guid smbId, Guid correlationId, ResponseCode responseCode, string projectFileFullPath, string deviceType);
        [OperationContract] void NotifyCreateProjectResult(Guid smbId, Guid correlationId, ResponseCode responseCode, string projectFileFullPath, string deviceName);
    }

    /// <summary>
    /// The requests the gateway sends to a connected program.
    /// </summary>
    public interface ISmbServiceDuplexCallback
    {
        [OperationContract(Action = "http://tempuri.org/ISmbServiceDuplex/SaveProject", ReplyAction = "http://tempuri.org/ISmbServiceDuplex/SaveProjectResponse")] ResponseCode SaveProject();
        [OperationContract(Action = "http://tempuri.org/ISmbServiceDuplex/SaveProjectAs", ReplyAction = "http://tempuri.org/ISmbServiceDuplex/SaveProjectAsResponse")] ResponseCode SaveProjectAs(FileInfo tmpFile);
        [OperationContract(Action = "http://tempuri.org/ISmbServiceDuplex/CloseProject", ReplyAction = "http://tempuri.org/ISmbServiceDuplex/CloseProjectResponse")] ResponseCode CloseProject();
        [OperationContract(Action = "http://tempuri.org/ISmbServiceDuplex/GetDeviceType", ReplyAction = "http://tempuri.org/ISmbServiceDuplex/GetDeviceTypeResponse")] string GetDeviceType();
        [OperationContract(Action = "http://tempuri.org/ISmbServiceDuplex/ChangeDeviceType", ReplyAction = "http://tempuri.org/ISmbServiceDuplex/ChangeDeviceTypeResponse")] ResponseCode ChangeDeviceType(string newDeviceType);
        [OperationContract(Action = "http://tempuri.org/ISmbServiceDuplex/GetProjectState", ReplyAction = "http://tempuri.org/ISmbServiceDuplex/GetProjectStateResponse")] ProjectState GetProjectState();
        [OperationContract(Action = "http://tempuri.org/ISmbServiceDuplex/ShowDevice", ReplyAction = "http://tempuri.org/ISmbServiceDuplex/ShowDeviceResponse")] bool ShowDevice();
    }

    [ServiceContract(ConfigurationName = "GatewayManagerSpyServiceReference.IGatewayManagerSpyService")]
    public interface IGatewayManagerSpyService
    {
        [OperationContract] void StartGatewayManagerIfNotRunning(int sessionId);
    }
}
