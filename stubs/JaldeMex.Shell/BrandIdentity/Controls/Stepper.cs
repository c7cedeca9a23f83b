// Stand-in for the maker's frameworks: the brand step indicator control (a plain list of steps).
using System.Windows.Controls;

namespace JaldeMex.BrandIdentity.Controls
{
    public class Stepper : ItemsControl
    {
    }
}
