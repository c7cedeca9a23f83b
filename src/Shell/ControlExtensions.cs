/*
 * Registers WPF attached properties that styles, templates and XAML set on elements to pass layout
 * slots, appearance options and behaviour switches. Most are plain value holders with a default
 * and no change callback. A few have callbacks that act on the element: starting storyboards on
 * load or visibility changes, rebuilding application resources for high contrast, limiting corner
 * radius settings to a Stepper, copying a column's resize flag to its header, loading an RTF file
 * into a RichTextBox, toggling a tooltip on truncated text, and hooking a window's message loop to
 * block moves. Per-element values live in dependency property storage; the only static state is
 * the DisableAllAnimations switch, and every handler is a static method, so unsubscribing matches
 * handlers by method alone.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Interop;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Shell
{
    /// <summary>
    /// This class holds all the attached properties.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "This type holds all the attached properties and therefore cannot be marked as static.")]
    public class ControlExtensions
    {
        #region Shell Attached Properties

        /// <summary>
        /// The shell area properties below are typed object with a null default and no change
        /// callback, except ShellDocumentTitle, which is typed string. Any content, element or view
        /// model can be placed on a host element and read back by a template, and nothing in this
        /// class reacts when they change.
        /// </summary>
        public static readonly DependencyProperty ShellProgressBarAreaProperty = DependencyProperty.RegisterAttached("ShellProgressBarArea", typeof(object), typeof(ControlExtensions), new PropertyMetadata(null));
        public static object GetShellProgressBarArea(DependencyObject obj)
        {
            // GetValue returns the effective value in WPF precedence order (local value, then
            // style or template, then the registered default), so this returns null until
            // something supplies a value on this element.
            return obj.GetValue(ShellProgressBarAreaProperty);
        }
        public static void SetShellProgressBarArea(DependencyObject obj, object value)
        {
            // A local value set here outranks style setters. Null is accepted because the
            // registered type is object.
            obj.SetValue(ShellProgressBarAreaProperty, value);
        }

        public static readonly DependencyProperty ShellHeaderBarProjectAreaProperty = DependencyProperty.RegisterAttached("ShellHeaderBarProjectArea", typeof(object), typeof(ControlExtensions), new PropertyMetadata(null));
        public static object GetShellHeaderBarProjectArea(DependencyObject obj)
        {
            return obj.GetValue(ShellHeaderBarProjectAreaProperty);
        }
        public static void SetShellHeaderBarProjectArea(DependencyObject obj, object value)
        {
            obj.SetValue(ShellHeaderBarProjectAreaProperty, value);
        }

        public static readonly DependencyProperty ShellHeaderBarSoftwareAreaProperty = DependencyProperty.RegisterAttached("ShellHeaderBarSoftwareArea", typeof(object), typeof(ControlExtensions), new PropertyMetadata(null));
        public static object GetShellHeaderBarSoftwareArea(DependencyObject obj)
        {
            return obj.GetValue(ShellHeaderBarSoftwareAreaProperty);
        }
        public static void SetShellHeaderBarSoftwareArea(DependencyObject obj, object value)
        {
            obj.SetValue(ShellHeaderBarSoftwareAreaProperty, value);
        }

        public static readonly DependencyProperty ShellTaskSelectorAreaProperty = DependencyProperty.RegisterAttached("ShellTaskSelectorArea", typeof(object), typeof(ControlExtensions), new PropertyMetadata(null));
        public static object GetShellTaskSelectorArea(DependencyObject obj)
        {
            return obj.GetValue(ShellTaskSelectorAreaProperty);
        }
        public static void SetShellTaskSelectorArea(DependencyObject obj, object value)
        {
            obj.SetValue(ShellTaskSelectorAreaProperty, value);
        }
        public static readonly DependencyProperty ShellContainerAreaProperty = DependencyProperty.RegisterAttached("ShellContainerArea", typeof(object), typeof(ControlExtensions), new PropertyMetadata(null));
        public static object GetShellContainerArea(DependencyObject obj)
        {
            return obj.GetValue(ShellContainerAreaProperty);
        }
        public static void SetShellContainerArea(DependencyObject obj, object value)
        {
            obj.SetValue(ShellContainerAreaProperty, value);
        }

       
        public static readonly DependencyProperty ShellToolBarAreaProperty = DependencyProperty.RegisterAttached("ShellToolBarArea", typeof(object), typeof(ControlExtensions), new PropertyMetadata(null));
        public static object GetShellToolBarArea(DependencyObject obj)
        {
            return obj.GetValue(ShellToolBarAreaProperty);
        }
        public static void SetShellToolBarArea(DependencyObject obj, object value)
        {
            obj.SetValue(ShellToolBarAreaProperty, value);
        }

        public static readonly DependencyProperty ShellNotificationAreaProperty = DependencyProperty.RegisterAttached("ShellNotificationArea", typeof(object), typeof(ControlExtensions), new PropertyMetadata(null));
        public static object GetShellNotificationArea(DependencyObject obj)
        {
            return obj.GetValue(ShellNotificationAreaProperty);
        }
        public static void SetShellNotificationArea(DependencyObject obj, object value)
        {
            obj.SetValue(ShellNotificationAreaProperty, value);
        }

        public static readonly DependencyProperty ShellControllerAreaProperty = DependencyProperty.RegisterAttached("ShellControllerArea", typeof(object), typeof(ControlExtensions), new PropertyMetadata(null));
        public static object GetShellControllerArea(DependencyObject obj)
        {
            return obj.GetValue(ShellControllerAreaProperty);
        }
        public static void SetShellControllerArea(DependencyObject obj, object value)
        {
            obj.SetValue(ShellControllerAreaProperty, value);
        }

        public static readonly DependencyProperty ShellWindowCommandsProperty = DependencyProperty.RegisterAttached("ShellWindowCommands", typeof(object), typeof(ControlExtensions), new PropertyMetadata(null));
        public static object GetShellWindowCommands(DependencyObject obj)
        {
            return obj.GetValue(ShellWindowCommandsProperty);
        }
        public static void SetShellWindowCommands(DependencyObject obj, object value)
        {
            obj.SetValue(ShellWindowCommandsProperty, value);
        }

        /// <summary>
        /// Because the registered type is string, SetValue rejects values of other types with an
        /// exception, which keeps the cast in the getter valid for both null and text.
        /// </summary>
        public static readonly DependencyProperty ShellDocumentTitleProperty = DependencyProperty.RegisterAttached("ShellDocumentTitle", typeof(string), typeof(ControlExtensions), new PropertyMetadata(null));
        public static string GetShellDocumentTitle(DependencyObject obj)
        {
            return (string)obj.GetValue(ShellDocumentTitleProperty);
        }
        public static void SetShellDocumentTitle(DependencyObject obj, string value)
        {
            obj.SetValue(ShellDocumentTitleProperty, value);
        }

        public static readonly DependencyProperty ShellApplicationStartAreaProperty = DependencyProperty.RegisterAttached("ShellApplicationStartArea", typeof(object), typeof(ControlExtensions), new PropertyMetadata(null));
        public static object GetShellApplicationStartArea(DependencyObject obj)
        {
            return obj.GetValue(ShellApplicationStartAreaProperty);
        }
        public static void SetShellApplicationStartArea(DependencyObject obj, object value)
        {
            obj.SetValue(ShellApplicationStartAreaProperty, value);
        }

        #endregion

        #region Animation Attached Properties

        /// <summary>
        /// The default is false, so the callback first runs when an element sets the property to
        /// true. WPF calls it only when the effective value changes, so setting true twice does not
        /// subscribe the handlers twice.
        /// </summary>
        public static readonly DependencyProperty IsAnimationEnabledProperty = DependencyProperty.RegisterAttached(
            "IsAnimationEnabled",
            typeof(bool),
            typeof(ControlExtensions),
            new PropertyMetadata(false, OnIsAnimationEnabledChanged));

        /// <summary>
        /// This is a process-wide switch, read at the moment each handler runs. It applies to every
        /// element regardless of that element's IsAnimationEnabled value. Setting it does not stop
        /// a storyboard that has already begun.
        /// </summary>
        public static bool DisableAllAnimations { get; set; }

        public static bool GetIsAnimationEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsAnimationEnabledProperty);
        }

        public static void SetIsAnimationEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsAnimationEnabledProperty, value);
        }

        /// <summary>
        /// Elements that never set a direction read FromYBottom, the registered default.
        /// </summary>
        public static readonly DependencyProperty AnimationDirectionProperty = DependencyProperty.RegisterAttached(
            "AnimationDirection",
            typeof(BrandIdentity.Controls.Extensions.AnimationDirection),
            typeof(ControlExtensions),
            new PropertyMetadata(BrandIdentity.Controls.Extensions.AnimationDirection.FromYBottom));

        public static BrandIdentity.Controls.Extensions.AnimationDirection GetAnimationDirection(DependencyObject obj)
        {
            return (BrandIdentity.Controls.Extensions.AnimationDirection)obj.GetValue(AnimationDirectionProperty);
        }

        public static void SetAnimationDirection(DependencyObject obj, BrandIdentity.Controls.Extensions.AnimationDirection value)
        {
            obj.SetValue(AnimationDirectionProperty, value);
        }

        /// <summary>
        /// The callback attaches the load and visibility handlers when the value becomes true and
        /// detaches them when it becomes false.
        /// </summary>
        static void OnIsAnimationEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only FrameworkElement targets are handled, because Loaded and IsVisibleChanged are
            // declared on that type. On any other DependencyObject both branches are skipped and
            // the value is only stored.
            FrameworkElement element = d as FrameworkElement;

            if (element != null && (bool)e.NewValue)
            {
                // The handlers are static methods. The removal in the other branch builds new
                // delegate instances, but still detaches these, because delegates compare equal by
                // target and method.
                element.IsVisibleChanged += new DependencyPropertyChangedEventHandler(OnElementIsVisibleChanged);
                element.Loaded += new RoutedEventHandler(OnElementLoaded);
            }
            else if (element != null && !((bool)e.NewValue))
            {
                element.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(OnElementIsVisibleChanged);
                element.Loaded -= new RoutedEventHandler(OnElementLoaded);
            }
        }

        /// <summary>
        /// Runs on every Loaded event of an element that opted in. It only does work if the element
        /// is already visible at that moment; later visibility changes go through
        /// OnElementIsVisibleChanged instead.
        /// </summary>
        static void OnElementLoaded(object d, System.EventArgs e)
        {
            // The cast relies on OnIsAnimationEnabledChanged attaching this handler only to
            // FrameworkElement instances.
            FrameworkElement element = d as FrameworkElement;
            if (element.IsVisible)
            {
                // Transform.Identity is a frozen shared instance and cannot be animated, so a
                // reference match swaps in a TranslateTransform at (0,0) that belongs to this
                // element. A transform the element already had is left untouched.
                if (element.RenderTransform == Transform.Identity)
                {
                    TranslateTransform tt = new TranslateTransform(0, 0);
                    Transform t = tt;
                    element.RenderTransform = tt;
                }

                // A fresh storyboard is built on each event, so no storyboard is shared between
                // elements or between runs.
                Storyboard sb = new Storyboard();
                // The global switch is checked after the transform swap, so even with animations
                // disabled the element still receives its own TranslateTransform.
                if (!DisableAllAnimations)
                {
                    sb.Begin(element);
                }
            }
        }

        /// <summary>
        /// Runs on every visibility change, whether the element is being shown or hidden, because
        /// the new value in e is not examined. The as-cast with a null check skips a sender that is
        /// not a FrameworkElement.
        /// </summary>
        static void OnElementIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
                // This is the same identity check as in OnElementLoaded; once replaced, the
                // transform is no longer Identity, so later events reuse the same
                // TranslateTransform.
                if (element.RenderTransform == Transform.Identity)
                {
                    TranslateTransform tt = new TranslateTransform(0, 0);
                    Transform t = tt;
                    element.RenderTransform = tt;
                }

                Storyboard sb = new Storyboard();
                if (!DisableAllAnimations)
                {
                    sb.Begin(element);
                }
            }
        }

        #endregion

        #region HighContrast Attached Properties

        /// <summary>
        /// Inherits = true lets a value set on a window flow to every descendant for bindings and
        /// triggers. The callback also fires on those descendants as their inherited value changes,
        /// but it acts only when the target is the Window itself. The type is object and the
        /// default is null.
        /// </summary>
        public static readonly DependencyProperty IsHighContrastModeEnabledProperty = DependencyProperty.RegisterAttached(
            "IsHighContrastModeEnabled",
            typeof(object),
            typeof(ControlExtensions),
            new FrameworkPropertyMetadata(OnIsHighContrastModeEnabledValueChanged) { Inherits = true });

        public static object GetIsHighContrastModeEnabled(DependencyObject obj)
        {
            // The value is returned untyped; callers comparing it to a bool must handle null,
            // which is the value before anything has been set.
            return obj.GetValue(IsHighContrastModeEnabledProperty);
        }

        public static void SetIsHighContrastModeEnabled(DependencyObject obj, object value)
        {
            obj.SetValue(IsHighContrastModeEnabledProperty, value);
        }

        static void OnIsHighContrastModeEnabledValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null new value, such as after ClearValue, is ignored, so clearing the property
            // leaves whatever resources were applied last.
            var window = d as Window;
            if (window != null && e.NewValue != null)
            {
                // The value must be a boxed bool: any other non-null object makes this unboxing
                // cast throw InvalidCastException.
                var isHighContrastMode = (bool)e.NewValue;
                // If the running application does not implement this interface, the cast yields
                // null and nothing is changed.
                var app = Application.Current as BrandIdentity.Common.IBrandIdentityApplication;
                if (app != null)
                {
                    // The dictionary reference is taken before the control resources are rebuilt,
                    // and the palette is later added to this same dictionary.
                    var appResources = app.GetApplicationResourceDictionary();
                    // Every change removes and re-adds the control resources, in that order,
                    // before the palette decision. Switching true, then false, therefore rebuilds
                    // them without adding the palette the second time.
                    app.RemoveControlResources();
                    app.AddControlResources();
                    if (isHighContrastMode)
                    {
                        // The palette is appended to MergedDictionaries, so for the keys it
                        // defines it takes precedence over earlier merged dictionaries during
                        // resource lookup.
                        appResources.MergedDictionaries.Add(new BrandIdentity.Themes.ColorPaletteHighContrast());
                    }
                }
            }
        }
        #endregion

        #region Misc Attached Properties

        /// <summary>
        /// The PositiveInfinity default means drop-down height is not capped unless a finite value
        /// is set.
        /// </summary>
        public static readonly DependencyProperty MenuItemMaxDropDownHeightProperty = DependencyProperty.RegisterAttached("MenuItemMaxDropDownHeight",
           typeof(double),
           typeof(ControlExtensions),
           new PropertyMetadata(Double.PositiveInfinity));

        public static double GetMenuItemMaxDropDownHeight(DependencyObject obj)
        {
            return (double)obj.GetValue(MenuItemMaxDropDownHeightProperty);
        }

        public static void SetMenuItemMaxDropDownHeight(DependencyObject obj, double value)
        {
            obj.SetValue(MenuItemMaxDropDownHeightProperty, value);
        }

        /// <summary>
        /// The null default means no brush is supplied unless one is set.
        /// </summary>
        public static readonly DependencyProperty IconButtonControlBackgroundProperty = DependencyProperty.RegisterAttached("IconButtonControlBackground",
            typeof(Brush),
            typeof(ControlExtensions),
            new PropertyMetadata(null));

        public static Brush GetIconButtonControlBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(IconButtonControlBackgroundProperty);
        }

        public static void SetIconButtonControlBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(IconButtonControlBackgroundProperty, value);
        }

        /// <summary>
        /// Content wrapping is off unless an element sets it to true.
        /// </summary>
        public static readonly DependencyProperty WrapContentProperty = DependencyProperty.RegisterAttached(
           "WrapContent",
           typeof(bool),
           typeof(ControlExtensions),
           new PropertyMetadata(false));
        public static bool GetWrapContent(DependencyObject obj)
        {
            return (bool)obj.GetValue(WrapContentProperty);
        }
        public static void SetWrapContent(DependencyObject obj, bool value)
        {
            obj.SetValue(WrapContentProperty, value);
        }

        /// <summary>
        /// Typed object, so a description can be text or any element or data a template presents.
        /// </summary>
        public static readonly DependencyProperty ButtonDescriptionProperty = DependencyProperty.RegisterAttached("ButtonDescription",
           typeof(object),
           typeof(ControlExtensions),
           new PropertyMetadata(null));

        public static object GetButtonDescription(DependencyObject obj)
        {
            return obj.GetValue(ButtonDescriptionProperty);
        }

        public static void SetButtonDescription(DependencyObject obj, object value)
        {
            obj.SetValue(ButtonDescriptionProperty, value);
        }

        /// <summary>
        /// The checked and unchecked texts are separate nullable strings, both null by default.
        /// </summary>
        public static readonly DependencyProperty ContentCheckedProperty = DependencyProperty.RegisterAttached("ContentChecked",
            typeof(string),
            typeof(ControlExtensions),
            new PropertyMetadata(null));

        public static string GetContentChecked(DependencyObject obj)
        {
            return (string)obj.GetValue(ContentCheckedProperty);
        }

        public static void SetContentChecked(DependencyObject obj, string value)
        {
            obj.SetValue(ContentCheckedProperty, value);
        }

        public static readonly DependencyProperty ContentUncheckedProperty = DependencyProperty.RegisterAttached("ContentUnchecked",
            typeof(string),
            typeof(ControlExtensions),
            new PropertyMetadata(null));

        public static string GetContentUnchecked(DependencyObject obj)
        {
            return (string)obj.GetValue(ContentUncheckedProperty);
        }

        public static void SetContentUnchecked(DependencyObject obj, string value)
        {
            obj.SetValue(ContentUncheckedProperty, value);
        }

        /// <summary>
        /// Uses the framework's ExpandDirection enum, with Down as the default.
        /// </summary>
        public static readonly DependencyProperty DirectionProperty = DependencyProperty.RegisterAttached("Direction",
           typeof(ExpandDirection),
           typeof(ControlExtensions),
           new PropertyMetadata(ExpandDirection.Down));

        public static ExpandDirection GetDirection(DependencyObject obj)
        {
            return (ExpandDirection)obj.GetValue(DirectionProperty);
        }

        public static void SetDirection(DependencyObject obj, ExpandDirection value)
        {
            obj.SetValue(DirectionProperty, value);
        }

        /// <summary>
        /// The default is a zero CornerRadius: a value type cannot default to null.
        /// </summary>
        public static readonly DependencyProperty SelectiveCornerRadiusProperty = DependencyProperty.RegisterAttached("SelectiveCornerRadius",
            typeof(CornerRadius),
            typeof(ControlExtensions),
            new PropertyMetadata(new CornerRadius(0, 0, 0, 0)));

        public static CornerRadius GetSelectiveCornerRadius(DependencyObject obj)
        {
            // The default is a CornerRadius instance, so this unboxing cast always receives a
            // CornerRadius, never null.
            return (CornerRadius)obj.GetValue(SelectiveCornerRadiusProperty);
        }

        public static void SetSelectiveCornerRadius(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(SelectiveCornerRadiusProperty, value);
        }

        /// <summary>
        /// The left and right variants share one callback that throws for any target other than a
        /// Stepper. Defaults never reach a callback, and WPF calls it only when the effective value
        /// changes, so explicitly setting CornerRadius(0) on a fresh element does not throw.
        /// </summary>
        public static readonly DependencyProperty SelectiveLeftCornerRadiusProperty = DependencyProperty.RegisterAttached("SelectiveLeftCornerRadius",
            typeof(CornerRadius),
            typeof(ControlExtensions),
            new PropertyMetadata(new CornerRadius(0, 0, 0, 0), OnSelectiveLeftOrRightCornerRadiusChanged));

        public static CornerRadius GetSelectiveLeftCornerRadius(DependencyObject obj)
        {
            return (CornerRadius)obj.GetValue(SelectiveLeftCornerRadiusProperty);
        }

        public static void SetSelectiveLeftCornerRadius(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(SelectiveLeftCornerRadiusProperty, value);
        }

        public static readonly DependencyProperty SelectiveRightCornerRadiusProperty = DependencyProperty.RegisterAttached("SelectiveRightCornerRadius",
            typeof(CornerRadius),
            typeof(ControlExtensions),
            new PropertyMetadata(new CornerRadius(0, 0, 0, 0), OnSelectiveLeftOrRightCornerRadiusChanged));

        public static CornerRadius GetSelectiveRightCornerRadius(DependencyObject obj)
        {
            return (CornerRadius)obj.GetValue(SelectiveRightCornerRadiusProperty);
        }

        public static void SetSelectiveRightCornerRadius(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(SelectiveRightCornerRadiusProperty, value);
        }

        /// <summary>
        /// The default is written as 8.0 so the boxed default is a double. An int literal would not
        /// match the registered type, and registration would throw.
        /// </summary>
        public static readonly DependencyProperty IconWidthProperty = DependencyProperty.RegisterAttached("IconWidth",
            typeof(double),
            typeof(ControlExtensions),
            new PropertyMetadata(8.0));

        public static double GetIconWidth(DependencyObject obj)
        {
            return (double)obj.GetValue(IconWidthProperty);
        }

        public static void SetIconWidth(DependencyObject obj, double value)
        {
            obj.SetValue(IconWidthProperty, value);
        }

        /// <summary>
        /// This default is also written as the double 8.0, for the same type-match reason as
        /// IconWidth.
        /// </summary>
        public static readonly DependencyProperty IconHeightProperty = DependencyProperty.RegisterAttached("IconHeight",
            typeof(double),
            typeof(ControlExtensions),
            new PropertyMetadata(8.0));

        public static double GetIconHeight(DependencyObject obj)
        {
            return (double)obj.GetValue(IconHeightProperty);
        }

        public static void SetIconHeight(DependencyObject obj, double value)
        {
            obj.SetValue(IconHeightProperty, value);
        }

        /// <summary>
        /// Elements that never set a style read Inside, the registered default.
        /// </summary>
        public static readonly DependencyProperty DataErrorTemplateStyleProperty = DependencyProperty.RegisterAttached("DataErrorTemplateStyle",
           typeof(BrandIdentity.Controls.Extensions.DataErrorTemplateStyle),
           typeof(ControlExtensions),
           new PropertyMetadata(BrandIdentity.Controls.Extensions.DataErrorTemplateStyle.Inside));

        public static BrandIdentity.Controls.Extensions.DataErrorTemplateStyle GetDataErrorTemplateStyle(DependencyObject obj)
        {
            return (BrandIdentity.Controls.Extensions.DataErrorTemplateStyle)obj.GetValue(DataErrorTemplateStyleProperty);
        }

        public static void SetDataErrorTemplateStyle(DependencyObject obj, BrandIdentity.Controls.Extensions.DataErrorTemplateStyle value)
        {
            obj.SetValue(DataErrorTemplateStyleProperty, value);
        }

        /// <summary>
        /// For a Stepper the callback returns without work, so the value is only stored. The check
        /// restricts where the property is used, not which values it accepts.
        /// </summary>
        static void OnSelectiveLeftOrRightCornerRadiusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is BrandIdentity.Controls.Stepper)
            {
                return;
            }
            else
            {
                // The exception is raised inside SetValue, so a setter on the wrong element type
                // fails at the point where XAML or code applies it.
                throw new NotSupportedException("SelectiveLeftCornerRadius and SelectiveRightCornerRadius are supported only for Stepper.");
            }
        }

        /// <summary>
        /// Brushes.DarkGray is a frozen shared brush, so one instance can serve as the default for
        /// every element.
        /// </summary>
        public static readonly DependencyProperty ExpanderGlyphBrushProperty = DependencyProperty.RegisterAttached(
            "ExpanderGlyphBrush",
            typeof(Brush),
            typeof(ControlExtensions),
            new PropertyMetadata(Brushes.DarkGray));

        public static Brush GetExpanderGlyphBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(ExpanderGlyphBrushProperty);
        }

        public static void SetExpanderGlyphBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(ExpanderGlyphBrushProperty, value);
        }

        /// <summary>
        /// Glyph auto-sizing is off unless an element sets it to true.
        /// </summary>
        public static readonly DependencyProperty AutoSizeExpanderGlyphProperty = DependencyProperty.RegisterAttached(
            "AutoSizeExpanderGlyph",
            typeof(bool),
            typeof(ControlExtensions),
            new PropertyMetadata(false));

        public static bool GetAutoSizeExpanderGlyph(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutoSizeExpanderGlyphProperty);
        }

        public static void SetAutoSizeExpanderGlyph(DependencyObject obj, bool value)
        {
            obj.SetValue(AutoSizeExpanderGlyphProperty, value);
        }

        #endregion

        #region ListView Attached Properties

        /// <summary>
        /// Row lines are collapsed unless an element sets a different Visibility.
        /// </summary>
        public static readonly DependencyProperty ListViewRowLineVisibilityProperty = DependencyProperty.RegisterAttached(
            "ListViewRowLineVisibility",
            typeof(Visibility),
            typeof(ControlExtensions),
            new PropertyMetadata(Visibility.Collapsed));

        public static Visibility GetListViewRowLineVisibility(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(ListViewRowLineVisibilityProperty);
        }

        public static void SetListViewRowLineVisibility(DependencyObject obj, Visibility value)
        {
            obj.SetValue(ListViewRowLineVisibilityProperty, value);
        }

        /// <summary>
        /// Header content is centred horizontally by default; the vertical alignment property below
        /// also defaults to centre.
        /// </summary>
        public static readonly DependencyProperty ListViewHeaderHorizontalContentAlignmentProperty = DependencyProperty.RegisterAttached(
            "ListViewHeaderHorizontalContentAlignment",
            typeof(HorizontalAlignment),
            typeof(ControlExtensions),
            new PropertyMetadata(HorizontalAlignment.Center));

        public static HorizontalAlignment GetListViewHeaderHorizontalAlignment(DependencyObject obj)
        {
            return (HorizontalAlignment)obj.GetValue(ListViewHeaderHorizontalContentAlignmentProperty);
        }

        public static void SetListViewHeaderHorizontalContentAlignment(DependencyObject obj, HorizontalAlignment value)
        {
            obj.SetValue(ListViewHeaderHorizontalContentAlignmentProperty, value);
        }

        public static readonly DependencyProperty ListViewHeaderVerticalContentAlignmentProperty = DependencyProperty.RegisterAttached(
            "ListViewHeaderVerticalContentAlignment",
            typeof(VerticalAlignment),
            typeof(ControlExtensions),
            new PropertyMetadata(VerticalAlignment.Center));

        public static VerticalAlignment GetListViewHeaderVerticalContentAlignment(DependencyObject obj)
        {
            return (VerticalAlignment)obj.GetValue(ListViewHeaderVerticalContentAlignmentProperty);
        }

        public static void SetListViewHeaderVerticalContentAlignment(DependencyObject obj, VerticalAlignment value)
        {
            obj.SetValue(ListViewHeaderVerticalContentAlignmentProperty, value);
        }

        /// <summary>
        /// The column is attached to a header element so the callback can copy per-column settings
        /// onto that header.
        /// </summary>
        public static readonly DependencyProperty ListViewGridViewColumnProperty = DependencyProperty.RegisterAttached("ListViewGridViewColumn",
            typeof(GridViewColumn),
            typeof(ControlExtensions),
            new PropertyMetadata(null, OnListViewGridViewColumnChanged));

        public static GridViewColumn GetListViewGridViewColumn(DependencyObject obj)
        {
            return (GridViewColumn)obj.GetValue(ListViewGridViewColumnProperty);
        }

        public static void SetListViewGridViewColumn(DependencyObject obj, GridViewColumn value)
        {
            obj.SetValue(ListViewGridViewColumnProperty, value);
        }

        /// <summary>
        /// Defaults to true. When set on a GridViewColumn, OnListViewGridViewColumnChanged copies
        /// it to the header that receives that column.
        /// </summary>
        public static readonly DependencyProperty AllowListViewColumnResizeProperty = DependencyProperty.RegisterAttached(
            "AllowListViewColumnResize",
            typeof(bool),
            typeof(ControlExtensions),
            new PropertyMetadata(true));

        public static bool GetAllowListViewColumnResize(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowListViewColumnResizeProperty);
        }

        public static void SetAllowListViewColumnResize(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowListViewColumnResizeProperty, value);
        }

        /// <summary>
        /// Headers are visible unless an element sets a different Visibility.
        /// </summary>
        public static readonly DependencyProperty ListViewHeaderVisibilityProperty = DependencyProperty.RegisterAttached(
            "ListViewHeaderVisibility",
            typeof(Visibility),
            typeof(ControlExtensions),
            new PropertyMetadata(Visibility.Visible));

        public static Visibility GetListViewHeaderVisibility(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(ListViewHeaderVisibilityProperty);
        }

        public static void SetListViewHeaderVisibility(DependencyObject obj, Visibility value)
        {
            obj.SetValue(ListViewHeaderVisibilityProperty, value);
        }

        /// <summary>
        /// Sorting is allowed by default; setting false on an element is the opt-out.
        /// </summary>
        public static readonly DependencyProperty AllowListViewColumnSortingProperty = DependencyProperty.RegisterAttached(
            "AllowListViewColumnSorting",
            typeof(bool),
            typeof(ControlExtensions),
            new PropertyMetadata(true));

        public static bool GetAllowListViewColumnSorting(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowListViewColumnSortingProperty);
        }

        public static void SetAllowListViewColumnSorting(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowListViewColumnSortingProperty, value);
        }

        /// <summary>
        /// The copy happens once per assignment of a column. A later change to the column's
        /// AllowListViewColumnResize reaches the header only if ListViewGridViewColumn is set
        /// again.
        /// </summary>
        static void OnListViewGridViewColumnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The target must be a GridViewColumnHeader and the new value a non-null
            // GridViewColumn; otherwise nothing is copied.
            GridViewColumnHeader columnHeader = d as GridViewColumnHeader;
            GridViewColumn gridViewColumn = e.NewValue as GridViewColumn;

            if (columnHeader != null && gridViewColumn != null)
            {
                // For example, a column set to AllowListViewColumnResize false, once assigned to a
                // header, gives that header a local false that overrides its default of true.
                SetAllowListViewColumnResize(columnHeader, GetAllowListViewColumnResize(gridViewColumn));
            }
        }
        #endregion

        #region ProgressBar Attached Properties

        /// <summary>
        /// Brushes.Black is frozen and shared as the default for every element.
        /// </summary>
        public static readonly DependencyProperty ProgressBrushProperty = DependencyProperty.RegisterAttached(
            "ProgressBrush",
            typeof(Brush),
            typeof(ControlExtensions),
            new PropertyMetadata(Brushes.Black));

        public static Brush GetProgressBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(ProgressBrushProperty);
        }

        public static void SetProgressBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(ProgressBrushProperty, value);
        }

        /// <summary>
        /// The description is hidden by default, while the value display below defaults to Visible.
        /// </summary>
        public static readonly DependencyProperty ProgressDescriptionVisibilityProperty = DependencyProperty.RegisterAttached(
            "ProgressDescriptionVisibility",
            typeof(Visibility),
            typeof(ControlExtensions),
            new PropertyMetadata(Visibility.Collapsed));

        public static Visibility GetProgressDescriptionVisibility(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(ProgressDescriptionVisibilityProperty);
        }

        public static void SetProgressDescriptionVisibility(DependencyObject obj, Visibility value)
        {
            obj.SetValue(ProgressDescriptionVisibilityProperty, value);
        }

        public static readonly DependencyProperty ProgressDescriptionProperty = DependencyProperty.RegisterAttached("ProgressDescription",
           typeof(string),
           typeof(ControlExtensions),
           new PropertyMetadata(null));

        public static string GetProgressDescription(DependencyObject obj)
        {
            return (string)obj.GetValue(ProgressDescriptionProperty);
        }

        public static void SetProgressDescription(DependencyObject obj, string value)
        {
            obj.SetValue(ProgressDescriptionProperty, value);
        }

        /// <summary>
        /// The unit text is null unless set, separate from the description text above.
        /// </summary>
        public static readonly DependencyProperty ProgressUnitProperty = DependencyProperty.RegisterAttached("ProgressUnit",
          typeof(string),
          typeof(ControlExtensions),
          new PropertyMetadata(null));

        public static string GetProgressUnit(DependencyObject obj)
        {
            return (string)obj.GetValue(ProgressUnitProperty);
        }

        public static void SetProgressUnit(DependencyObject obj, string value)
        {
            obj.SetValue(ProgressUnitProperty, value);
        }

        public static readonly DependencyProperty ProgressValueVisibilityProperty = DependencyProperty.RegisterAttached("ProgressValueVisibility",
            typeof(Visibility),
            typeof(ControlExtensions),
            new PropertyMetadata(Visibility.Visible));

        public static Visibility GetProgressValueVisibility(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(ProgressValueVisibilityProperty);
        }

        public static void SetProgressValueVisibility(DependencyObject obj, Visibility value)
        {
            obj.SetValue(ProgressValueVisibilityProperty, value);
        }

        #endregion

        #region RichTextBox Attached Properties

        /// <summary>
        /// PropertyMetadata built from a callback alone has a null default, so the callback first
        /// fires when a path is actually set.
        /// </summary>
        public static readonly DependencyProperty RichTextDocumentPathProperty = DependencyProperty.RegisterAttached(
            "RichTextDocumentPath",
            typeof(string),
            typeof(ControlExtensions),
            new PropertyMetadata(OnRichTextDocumentPathChanged));

        public static string GetRichTextDocumentPath(DependencyObject obj)
        {
            return (string)obj.GetValue(RichTextDocumentPathProperty);
        }

        public static void SetRichTextDocumentPath(DependencyObject obj, string value)
        {
            obj.SetValue(RichTextDocumentPathProperty, value);
        }

        /// <summary>
        /// The null default means no decoration collection is supplied unless one is set.
        /// </summary>
        public static readonly DependencyProperty CustomTextDecorationProperty = DependencyProperty.RegisterAttached("CustomTextDecoration",
            typeof(TextDecorationCollection),
            typeof(ControlExtensions),
            new PropertyMetadata(null));

        public static TextDecorationCollection GetCustomTextDecoration(DependencyObject obj)
        {
            return (TextDecorationCollection)obj.GetValue(CustomTextDecorationProperty);
        }

        public static void SetCustomTextDecoration(DependencyObject obj, TextDecorationCollection value)
        {
            obj.SetValue(CustomTextDecorationProperty, value);
        }

        /// <summary>
        /// Prefix and suffix are typed object, so they can hold text or any content a template
        /// presents.
        /// </summary>
        public static readonly DependencyProperty TextPrefixProperty = DependencyProperty.RegisterAttached("TextPrefix",
           typeof(object),
           typeof(ControlExtensions),
           new PropertyMetadata(null));

        public static object GetTextPrefix(DependencyObject obj)
        {
            return (object)obj.GetValue(TextPrefixProperty);
        }

        public static void SetTextPrefix(DependencyObject obj, object value)
        {
            obj.SetValue(TextPrefixProperty, value);
        }

        public static readonly DependencyProperty TextSuffixProperty = DependencyProperty.RegisterAttached("TextSuffix",
            typeof(object),
            typeof(ControlExtensions),
            new PropertyMetadata(null));

        public static object GetTextSuffix(DependencyObject obj)
        {
            return (object)obj.GetValue(TextSuffixProperty);
        }

        public static void SetTextSuffix(DependencyObject obj, object value)
        {
            obj.SetValue(TextSuffixProperty, value);
        }

        /// <summary>
        /// Loads an RTF file into a RichTextBox whenever the path changes to a non-null value.
        /// </summary>
        static void OnRichTextDocumentPathChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // Setting the path to null leaves the loaded document as it is.
            if (e.NewValue != null)
            {
                RichTextBox richTextBox = dependencyObject as RichTextBox;

                // A target that is not a RichTextBox makes SetValue throw NotSupportedException,
                // even though the property can be attached to any element.
                if (richTextBox == null)
                {
                    throw new NotSupportedException("The DocumentPath property can only be used with a RichTextBox control.");
                }

                // The range spans the whole document, from ContentStart to ContentEnd, so Load
                // replaces all existing content rather than inserting into it.
                TextRange documentTextRange = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
                // The path comes from ToString on the new value. FileMode.Open requires the file
                // to exist, otherwise the constructor throws before the document is touched.
                // FileShare.Read lets other readers keep the file open. The using block closes the
                // stream even if Load throws.
                using (var fileStream = new FileStream(e.NewValue.ToString(), FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // The file must be RTF: content in another format makes the load fail.
                    documentTextRange.Load(fileStream, DataFormats.Rtf);
                }
            }
        }

        public static readonly DependencyProperty ToolTipHeaderProperty = DependencyProperty.RegisterAttached("ToolTipHeader",
            typeof(object),
            typeof(ControlExtensions),
            new PropertyMetadata(null));

        public static object GetToolTipHeader(DependencyObject obj)
        {
            return (object)obj.GetValue(ToolTipHeaderProperty);
        }

        public static void SetToolTipHeader(DependencyObject obj, object value)
        {
            obj.SetValue(ToolTipHeaderProperty, value);
        }

        /// <summary>
        /// The default is false. The callback wires the size handler on any change, on or off, and
        /// the flag itself is read again on each size change.
        /// </summary>
        public static readonly DependencyProperty AutoShowToolTipProperty = DependencyProperty.RegisterAttached("AutoShowToolTip",
            typeof(bool),
            typeof(ControlExtensions),
            new PropertyMetadata(false, OnAutoShowToolTipChanged));

        public static bool GetAutoShowToolTip(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutoShowToolTipProperty);
        }

        public static void SetAutoShowToolTip(DependencyObject obj, bool value)
        {
            obj.SetValue(AutoShowToolTipProperty, value);
        }

        /// <summary>
        /// The slider info tip is visible unless an element sets a different Visibility.
        /// </summary>
        public static readonly DependencyProperty SliderInfoTipVisibilityProperty = DependencyProperty.RegisterAttached(
           "SliderInfoTipVisibility",
           typeof(Visibility),
           typeof(ControlExtensions),
           new PropertyMetadata(Visibility.Visible));

        public static Visibility GetSliderInfoTipVisibility(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(SliderInfoTipVisibilityProperty);
        }

        public static void SetSliderInfoTipVisibility(DependencyObject obj, Visibility value)
        {
            obj.SetValue(SliderInfoTipVisibilityProperty, value);
        }

        /// <summary>
        /// Typed object, so the hint can be text or any content, null by default.
        /// </summary>
        public static readonly DependencyProperty ToolTipHintProperty = DependencyProperty.RegisterAttached("ToolTipHint",
            typeof(object),
            typeof(ControlExtensions),
            new PropertyMetadata(null));

        public static object GetToolTipHint(DependencyObject obj)
        {
            return obj.GetValue(ToolTipHintProperty);
        }

        public static void SetToolTipHint(DependencyObject obj, object value)
        {
            obj.SetValue(ToolTipHintProperty, value);
        }

        #endregion

        #region ShelldDllUntrusted Attached Properties
        /// <summary>
        /// Registered under the name ShellDllUntrustedArea, which matches the accessor pair below
        /// that XAML uses.
        /// </summary>
        public static readonly DependencyProperty ShellDllUntrustedProperty = DependencyProperty.RegisterAttached(
            "ShellDllUntrustedArea",
            typeof(object),
            typeof(ControlExtensions),
            new PropertyMetadata(null));

        public static object GetShellDllUntrustedArea(DependencyObject obj)
        {
            return (object)obj.GetValue(ShellDllUntrustedProperty);
        }

        public static void SetShellDllUntrustedArea(DependencyObject obj, object value)
        {
            obj.SetValue(ShellDllUntrustedProperty, value);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Shows the full text as a tooltip only while it is visibly truncated. Measuring with
        /// infinite space puts the width the text needs unclipped into DesiredSize, while
        /// ActualWidth is the width last arranged. A 10 unit margin means near fits get no tooltip.
        /// </summary>
        private static void ToggleTooltipVisibility(TextBlock text, bool hideTooltip = false)
        {
            // When hideTooltip is true, the tooltip is cleared regardless of the flag. The size
            // handler in this class calls with the default false.
            if (hideTooltip)
            {
                ToolTipService.SetToolTip(text, null);
            }
            else
            {
                // With the flag off, each size change clears any tooltip an earlier pass set.
                if (GetAutoShowToolTip(text) == true)
                {
                    Size measureSize = new Size(Double.PositiveInfinity, Double.PositiveInfinity);
                    // This measures outside the normal layout pass; the layout system measures
                    // again with the real constraint on its next pass.
                    text.Measure(measureSize);

                    // For example, ActualWidth 120 and DesiredSize.Width 135 gives 130 < 135, so
                    // the tooltip is shown. A desired width of 128 gives 130 < 128, which is
                    // false, so it is cleared.
                    if (text.ActualWidth + 10 < text.DesiredSize.Width)
                    {
                        // Trimming is set here and is not reset when the text fits again; only the
                        // tooltip is cleared in that case.
                        text.TextTrimming = TextTrimming.CharacterEllipsis;
                        // The tooltip holds Text as it is at this size change. It is refreshed
                        // only on the next SizeChanged event.
                        ToolTipService.SetToolTip(text, text.Text);
                    }
                    else
                    {
                        ToolTipService.SetToolTip(text, null);
                    }
                }
                else
                {
                    ToolTipService.SetToolTip(text, null);
                }
            }
        }

        static void OnAutoShowToolTipChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // Only TextBlock targets are handled; on other elements the flag is just stored.
            TextBlock text = dependencyObject as TextBlock;
            if (text != null)
            {
                // Removing before adding keeps exactly one subscription per TextBlock however
                // often the flag toggles. Removing a handler that was never added does nothing.
                text.SizeChanged -= OnTextBlockTextSizeChanged;
                text.SizeChanged += OnTextBlockTextSizeChanged;
            }
        }

        static void OnTextBlockTextSizeChanged(Object sender, SizeChangedEventArgs e)
        {
            // The handler is attached only to TextBlocks, so the cast yields the TextBlock that
            // changed size.
            ToggleTooltipVisibility(sender as TextBlock);
        }
        #endregion

        #region Dragable window design

        /// <summary>
        /// This is the Win32 WM_SYSCOMMAND message value.
        /// </summary>
        private const int WMSYSCOMMAND = 0x0112;
        /// <summary>
        /// This is the Win32 SC_MOVE command value carried in that message's wParam.
        /// </summary>
        private const int SCMOVE = 0xF010;

        /// <summary>
        /// The default is true, so a window can be moved unless it sets false. As with the other
        /// properties, the callback runs only when the value actually changes.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Draggable", Justification = "Draggable sound correct in this context, http://www.yourdictionary.com/draggable.")]
        public static readonly DependencyProperty IsDraggableProperty =
                                                       DependencyProperty.RegisterAttached(
                                                            "IsDraggable",
                                                            typeof(bool),
                                                            typeof(ControlExtensions),
                                                            new PropertyMetadata(true, OnIsDraggableChanged));

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Draggable", Justification = "Draggable sound correct in this context, http://www.yourdictionary.com/draggable.")]
        public static bool GetIsDraggable(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDraggableProperty);
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Draggable", Justification = "Draggable sound correct in this context, http://www.yourdictionary.com/draggable.")]
        public static void SetIsDraggable(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDraggableProperty, value);
        }

        /// <summary>
        /// Only acts on a Window. The hook is attached in SourceInitialized, or at once when the
        /// window already has its handle, and removed when the value turns back to true.
        /// </summary>
        private static void OnIsDraggableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Non-Window targets are ignored and only store the value.
            Window window = d as Window;
            if (window != null && (e.NewValue != null))
            {
                // Only the false case installs anything; the default true needs no hook.
                if ((bool)e.NewValue == false)
                {
                    // Turning the property back on later reverses both of these steps in the else
                    // branch.
                    window.SourceInitialized += OnWindowSourceInitialized;
                    (PresentationSource.FromVisual(window) as HwndSource)?.AddHook(WndProc);
                }
                else
                {
                    // The hook delegate is rebuilt from the static WndProc, which matches the one
                    // added earlier by method.
                    window.SourceInitialized -= OnWindowSourceInitialized;
                    (PresentationSource.FromVisual(window) as HwndSource)?.RemoveHook(WndProc);
                }
            }
        }

        private static void OnWindowSourceInitialized(object sender, EventArgs e)
        {
            // The sender is the Window that subscribed in OnIsDraggableChanged.
            Window window = sender as Window;
            // The handle is available here because SourceInitialized is raised after the native
            // window has been created.
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(window);
            IntPtr windowHandle = windowInteropHelper.Handle;
            // The HwndSource for this handle is where the hook is added. RemoveHook in
            // OnIsDraggableChanged matches it by the static WndProc method.
            HwndSource hwndSource = HwndSource.FromHwnd(windowHandle);
            // The hook lives as long as the HwndSource, or until IsDraggable turns back on.
            hwndSource.AddHook(WndProc);
        }

        /// <summary>
        /// Called for every message the hooked window receives. It marks only system move commands
        /// as handled, which stops further processing of them, so the window cannot be moved
        /// through that command. All other messages pass through untouched.
        /// </summary>
        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr windowParam, IntPtr refParam, ref bool handled)
        {
            if (msg == WMSYSCOMMAND)
            {
                // The low four bits of wParam are used internally by the system, so masking with
                // 0xFFF0 compares only the command. For example, 0xF012 & 0xFFF0 = 0xF010, which
                // counts as a move.
                if ((windowParam.ToInt32() & 0xFFF0) == SCMOVE)
                {
                    handled = true;
                }
            }
            // Zero is returned in both cases. When handled is false the return value is not used,
            // and WPF continues normal processing of the message.
            return IntPtr.Zero;
        }
        #endregion
    }
}
