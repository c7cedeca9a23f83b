// Stand-in for the maker's frameworks: IUserObjective.
namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    public interface IUserObjective
    {
    }
}
