// Stand-in for the maker's frameworks: Component, one installed component listed on the start page.
namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class Component
    {
        public string Name { get; set; }

        public System.Version Version { get; set; }

        public string Description { get; set; }
    }
}
