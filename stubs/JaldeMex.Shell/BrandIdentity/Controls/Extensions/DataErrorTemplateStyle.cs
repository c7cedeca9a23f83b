// Stand-in for the maker's frameworks: where a validation error template is drawn.
namespace JaldeMex.BrandIdentity.Controls.Extensions
{
    public enum DataErrorTemplateStyle
    {
        Inside
    }
}
