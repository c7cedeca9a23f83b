// Stand-in for the WPF Toolkit's accordion: one item, a header with its collapsible content.
namespace System.Windows.Controls
{
    public class AccordionItem : HeaderedContentControl
    {
    }
}
