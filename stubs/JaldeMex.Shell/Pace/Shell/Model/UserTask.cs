// Stand-in for the maker's frameworks: a user task read from the module configuration file.
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    public class UserTask : IUserTask
    {
        public UserTask(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public IList<IUserView> AvailableViews { get; } = new List<IUserView>();

        public ViewLayout Layout { get; } = new ViewLayout();
    }
}
