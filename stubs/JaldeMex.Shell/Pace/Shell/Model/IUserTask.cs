// Stand-in for the maker's frameworks: IUserTask.
namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    public interface IUserTask
    {
    }
}
