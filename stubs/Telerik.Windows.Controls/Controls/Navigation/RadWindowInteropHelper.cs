// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the window interop helper.
namespace Telerik.Windows.Controls.Navigation
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Attached properties of the native window behind a window.
    /// </summary>
    public static class RadWindowInteropHelper
    {
        /// <summary>
        /// Title of the native window.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.RegisterAttached("Title", typeof(string), typeof(RadWindowInteropHelper));

        /// <summary>
        /// Whether the native window shows in the taskbar.
        /// </summary>
        public static readonly DependencyProperty ShowInTaskbarProperty = DependencyProperty.RegisterAttached("ShowInTaskbar", typeof(bool), typeof(RadWindowInteropHelper));

        /// <summary>
        /// Corner radius of the native window's clip.
        /// </summary>
        public static readonly DependencyProperty ClipMaskCornerRadiusProperty = DependencyProperty.RegisterAttached("ClipMaskCornerRadius", typeof(CornerRadius), typeof(RadWindowInteropHelper));

        /// <summary>
        /// Background of the native window behind the content.
        /// </summary>
        public static readonly DependencyProperty OpaqueWindowBackgroundProperty = DependencyProperty.RegisterAttached("OpaqueWindowBackground", typeof(Brush), typeof(RadWindowInteropHelper));
    }
}
