// Stand-in for the maker's frameworks: SplashScreen.
namespace JaldeMex.BrandIdentity.Windows
{
    public class SplashScreen
    {
    }
}
