// Stand-in for the maker's frameworks: an application able to rebuild its brand control resources.
using System.Windows;

namespace JaldeMex.BrandIdentity.Common
{
    public interface IBrandIdentityApplication
    {
        ResourceDictionary GetApplicationResourceDictionary();

        void RemoveControlResources();

        void AddControlResources();
    }
}
