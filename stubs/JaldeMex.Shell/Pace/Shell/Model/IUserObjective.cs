// Stand-in for the maker's frameworks: an objective grouping user tasks.
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    public interface IUserObjective
    {
        string Id { get; }

        IList<IUserTask> Tasks { get; }
    }
}
