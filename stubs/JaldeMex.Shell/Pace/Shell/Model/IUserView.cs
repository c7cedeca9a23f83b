// Stand-in for the maker's frameworks: a view of a user task; Module is the element it shows.
using System.Windows;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    public interface IUserView
    {
        string Id { get; }

        string ViewName { get; }

        string Description { get; }

        FrameworkElement Module { get; }
    }
}
