// Stand-in for the rest of the application: TextBoxEditionBehaviour, tells when any text box of the application enters or leaves edition.
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    public class TextBoxEditionBehaviour
    {
        public TextBoxEditionBehaviour()
        {
            EventManager.RegisterClassHandler(typeof(TextBoxBase), UIElement.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler((s, e) => OnEdition(s, true)));
            EventManager.RegisterClassHandler(typeof(TextBoxBase), UIElement.LostKeyboardFocusEvent, new KeyboardFocusChangedEventHandler((s, e) => OnEdition(s, false)));
        }

        public event EventHandler<TextBoxEditionModeEventArgs> TextBoxEditionChanging;

        private void OnEdition(object textBox, bool editionMode)
        {
            TextBoxEditionChanging?.Invoke(textBox, new TextBoxEditionModeEventArgs(((FrameworkElement)textBox).Name, editionMode));
        }
    }
}
