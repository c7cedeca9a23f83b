// Stand-in for the maker's frameworks: UserData.
namespace JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement
{
    public class UserData
    {
    }
}
