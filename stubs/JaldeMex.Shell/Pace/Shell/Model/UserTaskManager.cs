// Stand-in for the maker's frameworks: UserTaskManager.
namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    public class UserTaskManager
    {
    }
}
