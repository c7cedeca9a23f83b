// Stand-in for the maker's frameworks: the direction an element is animated from when shown.
namespace JaldeMex.BrandIdentity.Controls.Extensions
{
    public enum AnimationDirection
    {
        FromYBottom
    }
}
