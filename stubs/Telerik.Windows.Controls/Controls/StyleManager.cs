// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the theme manager.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Applies themes to controls.
    /// </summary>
    public static class StyleManager
    {
        /// <summary>
        /// Sets the type whose default style a control uses.
        /// </summary>
        public static void SetDefaultStyleKey(Control control, Type key)
        {
            control.SetValue(StyleKey.Property, key);
        }

        private class StyleKey : FrameworkElement
        {
            public static DependencyProperty Property => DefaultStyleKeyProperty;
        }
    }
}
