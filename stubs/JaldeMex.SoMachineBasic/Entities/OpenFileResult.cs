// Stand-in for the rest of the application: the outcome of opening a project file.
namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public enum OpenFileResult
    {
        Successful,
        ProjectNotFound,
        ProjectInvalid,
        ProjectAccessDenied,
        SMBNotFound,
        M221TypeNotFound,
        InvalidFilePathArgument,
        DtdForbidden,
        ProjectAlreadyOpenned
    }
}
