// Stand-in for the maker's frameworks: AnimationDirection.
namespace JaldeMex.BrandIdentity.Controls.Extensions
{
    public enum AnimationDirection
    {
    }
}
