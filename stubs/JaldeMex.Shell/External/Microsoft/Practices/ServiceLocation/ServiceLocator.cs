// Stand-in for Microsoft.Practices.ServiceLocation: the old entry point, handing on to the CommonServiceLocator package.
using CommonServiceLocator;

namespace Microsoft.Practices.ServiceLocation
{
    public static class ServiceLocator
    {
        public static IServiceLocator Current
        {
            get { return CommonServiceLocator.ServiceLocator.Current; }
        }
    }
}
