// Stand-in for the maker's frameworks: an objective read from the module configuration file.
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    public class UserObjective : IUserObjective
    {
        public UserObjective(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        public IList<IUserTask> Tasks { get; } = new List<IUserTask>();
    }
}
