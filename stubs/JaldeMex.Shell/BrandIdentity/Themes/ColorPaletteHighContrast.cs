// Stand-in for the maker's frameworks: a resource dictionary overriding the system brushes with high-contrast colours.
using System.Windows;
using System.Windows.Media;

namespace JaldeMex.BrandIdentity.Themes
{
    public class ColorPaletteHighContrast : ResourceDictionary
    {
        public ColorPaletteHighContrast()
        {
            this[SystemColors.WindowBrushKey] = Brushes.Black;
            this[SystemColors.WindowTextBrushKey] = Brushes.White;
            this[SystemColors.ControlBrushKey] = Brushes.Black;
            this[SystemColors.ControlTextBrushKey] = Brushes.White;
            this[SystemColors.HighlightBrushKey] = Brushes.Yellow;
            this[SystemColors.HighlightTextBrushKey] = Brushes.Black;
        }
    }
}
