// Stand-in for the maker's frameworks: a view read from the module configuration file (name and description kept in private fields).
using System.Windows;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    public class UserView : IUserView
    {
        private string viewName;
        private string viewDescription;

        public UserView(string id, string name, string description, FrameworkElement module)
        {
            Id = id;
            viewName = name;
            viewDescription = description;
            Module = module;
        }

        public string Id { get; private set; }

        public string ViewName
        {
            get { return viewName; }
        }

        public string Description
        {
            get { return viewDescription; }
        }

        public FrameworkElement Module { get; private set; }
    }
}
