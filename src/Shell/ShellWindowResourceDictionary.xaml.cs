using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using JaldeMex.BrandIdentity.Controls.Extensions;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Shell
{
    /// <summary>
    /// This dictionary is the default visual style for the ShellWindowSample class.
    /// </summary>
    public partial class ShellWindowResourceDictionary : ResourceDictionary
    {
        /// <summary>
        /// Enums the describe the various ways to resize a window.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1034:NestedTypesShouldNotBeVisible",
            Justification = "Enums can be nested to make the code simpler to read and understand.")]
        public enum ResizeDirection
        {
            /// <summary>Grow / Shrink Left Side </summary>
            Left,

            /// <summary>Grow / Shrink Top Side </summary>
            Top,

            /// <summary>Grow / Shrink Right Side </summary>
            Right,

            /// <summary>Grow / Shrink Bottom Side </summary>
            Bottom,

            /// <summary>Grow / Shrink Top Left Corner </summary>
            TopLeft,

            /// <summary>Grow / Shrink Top Right Corner </summary>
            TopRight,

            /// <summary>Grow / Shrink Bottom Right Corner </summary>
            BottomRight,

            /// <summary>Grow / Shrink Bottom Left Corner </summary>
            BottomLeft,

            /// <summary>Unrecognized direction</summary>
            Unknown
        }

        #region constructors & finalizers

        /// <summary>
        /// Initializes a new instance of the ShellWindowResourceDictionary class.
        /// </summary>
        public ShellWindowResourceDictionary()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Toggle the state of the target window from manual.
        /// </summary>
        /// <param name="sender">The sender control raising the event.</param>
        /// <param name="e">The event arguments given by WPF.</param>
        private void OnRestoreButtonClick(object sender, RoutedEventArgs e)
        {
            // The handlers live in the dictionary, not on the window, so the window is reached
            // through the templated parent of the clicked element. If that element is not a
            // ShellWindowSample, the click is ignored.
            var targetWindow = ((FrameworkElement)sender).TemplatedParent as ShellWindowSample;
            if (targetWindow != null)
            {
                // LocalWindowState is toggled, not Window.WindowState. Any other value, such as
                // Minimized, is left unchanged.
                if (targetWindow.LocalWindowState == WindowState.Normal)
                {
                    targetWindow.LocalWindowState = WindowState.Maximized;
                }
                else if (targetWindow.LocalWindowState == WindowState.Maximized)
                {
                    targetWindow.LocalWindowState = WindowState.Normal;
                }
            }
        }

        /// <summary>
        /// Minimize the parent window when the minimize button is clicked.
        /// </summary>
        /// <param name="sender">The object which called the action.</param>
        /// <param name="e">Provides data about the event.</param>
        private void OnMinimizeButtonClick(object sender, RoutedEventArgs e)
        {
            // Minimising uses the Window's own WindowState, unlike the restore toggle, so any
            // templated Window works here.
            var window = ((FrameworkElement)sender).TemplatedParent as Window;
            if (window != null)
            {
                window.WindowState = WindowState.Minimized;
            }
        }

        /// <summary>
        /// This is called in response to a MouseDown event.  It gives the window dragging ability.
        /// </summary>
        /// <param name="sender">The object which called the action.</param>
        /// <param name="e">Provides data about the event.</param>
        private void OnDockPanelPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging and double-click maximise are both skipped when an external application
            // launched the tool. The title bar does nothing on mouse down in that mode.
            if (SoMachineBasicContext.Instance.ApplicationContext.IsLaunchedByExternalApplication)
            {
                return;
            }

            var targetWindow = ((FrameworkElement)sender).TemplatedParent as ShellWindowSample;
            if (targetWindow != null)
            {
                // With a left-click, allow the user to drag the window.
                if (e.LeftButton == MouseButtonState.Pressed &&
                    targetWindow.LocalWindowState != WindowState.Maximized &&
                    ControlExtensions.GetIsDraggable(targetWindow))
                {
                    // DragMove blocks until the button is released. The double-click check below
                    // therefore runs only after the drag ends.
                    targetWindow.DragMove();
                }

                // Allow the user to double-click the window to toggle the windowstate between maximized and normal.
                if (e.ClickCount == 2 &&
                    targetWindow.ResizeMode == ResizeMode.CanResize)
                {
                    switch (targetWindow.LocalWindowState)
                    {
                        // A minimised window is left alone, so a stray double click cannot restore
                        // it from here.
                        case WindowState.Minimized:
                            break;
                        case WindowState.Normal:
                            targetWindow.LocalWindowState = WindowState.Maximized;
                            // Handled is set only when the state actually changes, so other
                            // listeners still see clicks that did nothing.
                            e.Handled = true;
                            break;
                        case WindowState.Maximized:
                            targetWindow.LocalWindowState = WindowState.Normal;
                            e.Handled = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// This is called in response to a DragDelta event that occurs when a user drags a window edge handle / grip.  
        /// It makes the window's dimensions reflect the mouse movement delta.
        /// </summary>
        /// <param name="sender">The object receiving the event.</param>
        /// <param name="e">The mouse delta.</param>
        private void OnResizeGripDragDelta(object sender, DragDeltaEventArgs e)
        {
            // The drag event may bubble up from a nested element, so the sender's TemplatedParent,
            // not the thumb's, identifies the window.
            var targetWindow = ((FrameworkElement)sender).TemplatedParent as Window;
            if (targetWindow != null)
            {
                // Ensure the thumb that is generating the event is a thumb (if we add edge handles, then the upstream drag event will call this).
                var grip = e.OriginalSource as Thumb;
                // OriginalSource may be a non-Thumb element that raises the same event. Only a
                // Thumb carries the grip name that GetAffectedDirection needs.
                if (grip != null)
                {
                    // Determine which resize grip needs to be modified
                    ResizeDirection affectedResizeDirection = GetAffectedDirection(grip);

                    // Do the actual window sizing
                    ResizeWindow(
                        targetWindow,
                        affectedResizeDirection,
                        e.HorizontalChange,
                        e.VerticalChange);
                }
            }
        }

        /// <summary>
        /// Invalidate content of loaded window
        /// </summary>
        /// <param name="sender">The object receiving the event.</param>
        /// <param name="e">The event arguments provided by WPF.</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Window window = sender as Window;
            if (window != null)
            {
                // The handler is added on every Loaded event. A window that is loaded more than
                // once gets the handler again, and InvalidateVisual then runs once per
                // subscription.
                window.ContentRendered += OnWindowContentRendered;
            }
        }

        /// <summary>
        /// Invalidate content of loaded window
        /// </summary>
        /// <param name="sender">The object receiving the event.</param>
        /// <param name="e">The event arguments provided by WPF.</param>
        private void OnWindowContentRendered(object sender, EventArgs e)
        {
            Window window = sender as Window;
            if (window != null)
            {
                // A repaint is forced after the first render so the custom template is drawn
                // against the final content.
                window.InvalidateVisual();
            }
        }

        /// <summary>
        /// Ensures that the window fits within the parameters imposed by the window's constraints.  
        /// It does this by first trimming in the X or Y dimension, whichever is specified, otherwise, in both.
        /// </summary>
        /// <param name="targetWindow">The window being resized.</param>
        /// <param name="affectedDirection">The value that defines which grip is to be adjusted: Left, Right, Top, Bottom, TopLeft, TopRight, BottomRight, or BottomLeft.</param>
        /// <param name="newLeft">The value that defines the new part of the window being resized corresponding to the left side of the window. Is redefined by the method to be within the window's size.</param>
        /// <param name="newTop">The value that defines the new part of the window being resized corresponding to the top of the window. Is redefined by the method to be within the window's size.</param>
        /// <param name="newWidth">The value that defines the new width of the window being resized. Is redefined by the method to be within the window's size.</param>
        /// <param name="newHeight">The value that defines the new height of the window being resized. Is redefined by the method to be within the window's size.</param>
        private static void Trim(Window targetWindow, ResizeDirection affectedDirection, ref double newLeft,
            ref double newTop, ref double newWidth, ref double newHeight)
        {
            switch (affectedDirection)
            {
                case ResizeDirection.Left:
                case ResizeDirection.Right:
                    // When the width is clamped, Left is reset to the window's current Left
                    // instead of being shifted by the clamped amount. The window then stops moving
                    // at the limit, and the left edge does not slide across the screen with the
                    // pointer.
                    if (newWidth > targetWindow.MaxWidth)
                    {
                        newWidth = targetWindow.MaxWidth;
                        newLeft = targetWindow.Left;
                    }
                    // The max check runs before the min check, so if MinWidth is greater than
                    // MaxWidth, MinWidth wins. MaxWidth defaults to positive infinity, which never
                    // triggers the clamp. MinWidth defaults to zero, which keeps the width from
                    // going negative.
                    if (newWidth < targetWindow.MinWidth)
                    {
                        newWidth = targetWindow.MinWidth;
                        newLeft = targetWindow.Left;
                    }
                    break;

                case ResizeDirection.Top:
                case ResizeDirection.Bottom:
                    // This is the vertical counterpart of the width clamp. It has the same
                    // ordering, and it resets Top to the current Top when the height is clamped.
                    if (newHeight > targetWindow.MaxHeight)
                    {
                        newHeight = targetWindow.MaxHeight;
                        newTop = targetWindow.Top;
                    }
                    if (newHeight < targetWindow.MinHeight)
                    {
                        newHeight = targetWindow.MinHeight;
                        newTop = targetWindow.Top;
                    }
                    break;

                case ResizeDirection.TopLeft:
                case ResizeDirection.TopRight:
                case ResizeDirection.BottomRight:
                case ResizeDirection.BottomLeft:
                    // Corner grips clamp each axis on its own. A corner drag can therefore stop on
                    // one axis while it still resizes on the other.
                    if (newWidth > targetWindow.MaxWidth)
                    {
                        newWidth = targetWindow.MaxWidth;
                        newLeft = targetWindow.Left;
                    }
                    if (newWidth < targetWindow.MinWidth)
                    {
                        newWidth = targetWindow.MinWidth;
                        newLeft = targetWindow.Left;
                    }
                    if (newHeight > targetWindow.MaxHeight)
                    {
                        newHeight = targetWindow.MaxHeight;
                        newTop = targetWindow.Top;
                    }
                    if (newHeight < targetWindow.MinHeight)
                    {
                        newHeight = targetWindow.MinHeight;
                        newTop = targetWindow.Top;
                    }
                    break;

                // An unknown direction leaves every ref value unchanged. ResizeWindow never
                // reaches here with Unknown, because its own Unknown case does nothing.
                case ResizeDirection.Unknown:
                default:
                    return;
            }
        }

        /// <summary>
        /// Gets the resize direction based on the specified grip (thumb) control.
        /// </summary>
        /// <param name="grip">The thumb control (grip) sending the event.</param>
        /// <returns>The direction to modifify the window size.</returns>
        private static ResizeDirection GetAffectedDirection(Thumb grip)
        {
            // Directions are resolved only by the Name of the thumb, so a template's resize thumbs
            // must use exactly these names. A thumb with any other name maps to Unknown and does
            // not resize the window.
            switch (grip.Name)
            {
                case "PART_ResizeGripLeft":
                    return ResizeDirection.Left;

                case "PART_ResizeGripTop":
                    return ResizeDirection.Top;

                case "PART_ResizeGripRight":
                    return ResizeDirection.Right;

                case "PART_ResizeGripBottom":
                    return ResizeDirection.Bottom;

                case "PART_ResizeGripTopLeft":
                    return ResizeDirection.TopLeft;

                case "PART_ResizeGripTopRight":
                    return ResizeDirection.TopRight;

                case "PART_ResizeGripBottomRight":
                    return ResizeDirection.BottomRight;

                case "PART_ResizeGripBottomLeft":
                    return ResizeDirection.BottomLeft;

                default:
                    return ResizeDirection.Unknown;
            }
        }

        /// <summary>
        /// Do the actual window sizing based on the horizontal and vertical changes.
        /// </summary>
        /// <param name="targetWindow">The window being changed size.</param>
        /// <param name="firstAffectedDirection">The first value that defines which grip is to be adjusted: Left, Right, Top, Bottom, TopLeft, TopRight, BottomRight, or BottomLeft.</param>
        /// <param name="horizontalChange">The horizontal distance the grip has been dragged to resize the window.</param>
        /// <param name="verticalChange">The vertical distance the grip has been dragged to resize the window.</param>
        private static void ResizeWindow(
            Window targetWindow,
            ResizeDirection firstAffectedDirection,
            double horizontalChange,
            double verticalChange)
        {
            double newWidth = 0;
            double newHeight = 0;
            double newLeft = 0;
            double newTop = 0;

            switch (firstAffectedDirection)
            {
                case ResizeDirection.Left:
                    // Dragging the left grip by +10 moves Left from 100 to 110 and shrinks Width
                    // from 500 to 490, so the right edge stays put. The signs of the two lines
                    // must stay opposite.
                    newLeft = targetWindow.Left + horizontalChange;
                    newWidth = targetWindow.Width - horizontalChange;
                    ShellWindowResourceDictionary.Trim(targetWindow, firstAffectedDirection, ref newLeft, ref newTop, ref newWidth, ref newHeight);
                    targetWindow.Left = newLeft;
                    targetWindow.Width = newWidth;
                    break;
                case ResizeDirection.Top:
                    newTop = targetWindow.Top + verticalChange;
                    newHeight = targetWindow.Height - verticalChange;
                    ShellWindowResourceDictionary.Trim(targetWindow, firstAffectedDirection, ref newLeft, ref newTop, ref newWidth, ref newHeight);
                    targetWindow.Top = newTop;
                    targetWindow.Height = newHeight;
                    break;
                case ResizeDirection.Right:
                    newWidth = targetWindow.Width + horizontalChange;
                    ShellWindowResourceDictionary.Trim(targetWindow, firstAffectedDirection, ref newLeft, ref newTop, ref newWidth, ref newHeight);
                    targetWindow.Width = newWidth;
                    break;
                case ResizeDirection.Bottom:
                    newHeight = targetWindow.Height + verticalChange;
                    ShellWindowResourceDictionary.Trim(targetWindow, firstAffectedDirection, ref newLeft, ref newTop, ref newWidth, ref newHeight);
                    targetWindow.Height = newHeight;
                    break;
                case ResizeDirection.TopLeft:
                    newTop = targetWindow.Top + verticalChange;
                    newHeight = targetWindow.Height - verticalChange;
                    newLeft = targetWindow.Left + horizontalChange;
                    newWidth = targetWindow.Width - horizontalChange;
                    ShellWindowResourceDictionary.Trim(targetWindow, firstAffectedDirection, ref newLeft, ref newTop, ref newWidth, ref newHeight);
                    targetWindow.Top = newTop;
                    targetWindow.Height = newHeight;
                    targetWindow.Left = newLeft;
                    targetWindow.Width = newWidth;
                    break;
                case ResizeDirection.TopRight:
                    newTop = targetWindow.Top + verticalChange;
                    newHeight = targetWindow.Height - verticalChange;
                    newWidth = targetWindow.Width + horizontalChange;
                    ShellWindowResourceDictionary.Trim(targetWindow, firstAffectedDirection, ref newLeft, ref newTop, ref newWidth, ref newHeight);
                    targetWindow.Top = newTop;
                    targetWindow.Height = newHeight;
                    targetWindow.Width = newWidth;
                    break;
                case ResizeDirection.BottomRight:
                    newHeight = targetWindow.Height + verticalChange;
                    newWidth = targetWindow.Width + horizontalChange;
                    ShellWindowResourceDictionary.Trim(targetWindow, firstAffectedDirection, ref newLeft, ref newTop, ref newWidth, ref newHeight);
                    targetWindow.Height = newHeight;
                    targetWindow.Width = newWidth;
                    break;
                case ResizeDirection.BottomLeft:
                    newHeight = targetWindow.Height + verticalChange;
                    newLeft = targetWindow.Left + horizontalChange;
                    newWidth = targetWindow.Width - horizontalChange;
                    ShellWindowResourceDictionary.Trim(targetWindow, firstAffectedDirection, ref newLeft, ref newTop, ref newWidth, ref newHeight);
                    targetWindow.Height = newHeight;
                    targetWindow.Left = newLeft;
                    targetWindow.Width = newWidth;
                    break;
                case ResizeDirection.Unknown:
                default:
                    break;
            }
        }
    }
}
