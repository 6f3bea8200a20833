namespace GALVENO.UI.Extensions
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using GALVENO.UI.Core;

    [ExcludeFromCodeCoverage]
    public static class InputElementExtensions
    {
        /// <summary>
        /// find corrected point position, it made for work correctly on different resolution and scale.
        /// </summary>
        /// <param name="element">ininputelement</param>
        /// <returns>return corrected point position</returns>
        public static Point GetMouseRelativePosition(this IInputElement element)
        {
            // Scales from WPF device-independent units to pixels. Example: at a scale of 1.5, the
            // point (100, 40) becomes (150, 60).
            var point = System.Windows.Input.Mouse.GetPosition(element);
            point.X *= Screen.ScaleX;
            point.Y *= Screen.ScaleY;

            return point;
        }
    }
}
