// Stand-in for the maker's frameworks: UserTask.
namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    public class UserTask : IUserTask
    {
        public object View { get; set; }
    }
}
