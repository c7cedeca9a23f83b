// Stand-in for the maker's frameworks: DataErrorTemplateStyle.
namespace JaldeMex.BrandIdentity.Controls.Extensions
{
    public enum DataErrorTemplateStyle
    {
    }
}
