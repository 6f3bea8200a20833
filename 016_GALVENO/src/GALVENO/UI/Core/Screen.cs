/*
 * Supplies the system DPI, its scale relative to 96, and centred window positions on the screen
 * that hosts the main window. The static constructor caches the main window handle and reads the
 * DPI once. GetCenterPosition refreshes a zero handle and picks that window's screen, or the
 * primary one. It then converts the screen's pixel bounds to device-independent units and centres
 * the requested size within them.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using IxneDor.Computation;
using GALVENO.UI.Extensions;

namespace GALVENO.UI.Core
{
    public static class Screen
    {
        private static IntPtr _mainWindowHandle;

        public static int DpiX { get; }
        public static int DpiY { get; }

        public static double ScaleX { get; }
        public static double ScaleY { get; }

        public const int DefaultDpiX = 96;
        public const int DefaultDpiY = 96;

        static Screen()
        {
            _mainWindowHandle = GetMainWindowHandle();

            var type = typeof(System.Windows.SystemParameters);
            var bindingFlags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
            // Both values come from non-public static SystemParameters properties read by
            // reflection; if a property is absent, 96 is used.
            DpiX = (int?)type.GetProperty("DpiX", bindingFlags)?.GetValue(null, null) ?? DefaultDpiX;
            DpiY = (int?)type.GetProperty("Dpi", bindingFlags)?.GetValue(null, null) ?? DefaultDpiY;

            // For example, 144 DPI gives a scale of 1.5.
            ScaleX = DpiX / (double)DefaultDpiX;
            ScaleY = DpiY / (double)DefaultDpiY;
        }

        public static System.Windows.Point GetCenterPosition(double width, double height)
        {
            if (_mainWindowHandle == IntPtr.Zero)
            {
                // The static constructor may run before a main window exists, which leaves a zero
                // handle that is fetched again here.
                _mainWindowHandle = GetMainWindowHandle();
            }

            return GetCenterPosition(GetScreen(), (float)width, (float)height);
        }

        internal static System.Windows.Point GetCenterPosition(System.Windows.Forms.Screen screen, float width, float height)
        {
            // This is the inverse scale: at 144 DPI it is about 0.667, which turns a bound 2880
            // pixels wide into about 1920 units before centring.
            var dpiScaleX = DefaultDpiX / (float)DpiX;
            var dpiScaleY = DefaultDpiY / (float)DpiY;

            var bounds = screen.Bounds;
            var point = Geometry.GetCenterPosition(Geometry.Scale(bounds, dpiScaleX, dpiScaleY), width, height);
            return new System.Windows.Point(point.X, point.Y);
        }

        public static System.Windows.Point GetCenterPosition(System.Windows.Size size)
        {
            return GetCenterPosition(size.Width, size.Height);
        }

        private static IntPtr GetMainWindowHandle()
        {
            if (System.Windows.Application.Current?.MainWindow == null)
            {
                return IntPtr.Zero;
            }
            var interopHelper = new WindowInteropHelper(System.Windows.Application.Current.MainWindow);
            return interopHelper.Handle;
        }

        private static System.Windows.Forms.Screen GetScreen()
        {
            if (_mainWindowHandle == IntPtr.Zero)
            {
                return System.Windows.Forms.Screen.PrimaryScreen;
            }

            var screen = System.Windows.Forms.Screen.FromHandle(_mainWindowHandle);
            // A zero BitsPerPixel is treated as a stale handle, so the handle is refreshed and the
            // lookup repeated.
            if (screen.BitsPerPixel != default(int))
            {
                return screen;
            }

            _mainWindowHandle = GetMainWindowHandle();
            return System.Windows.Forms.Screen.FromHandle(_mainWindowHandle);
        }
    }
}
