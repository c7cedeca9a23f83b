// Stand-in for the maker's frameworks: a user task (a tab of the shell) with its views and their layout.
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    public interface IUserTask
    {
        string Id { get; }

        string Name { get; }

        string Description { get; }

        IList<IUserView> AvailableViews { get; }

        ViewLayout Layout { get; }
    }
}
