namespace GALVENO.UI.Extensions
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using GALVENO.UI.Core;

    [ExcludeFromCodeCoverage]
    public static class RoutedEventArgsExtensions
    {
        /// <summary>
        /// find corrected point position, it made for work correctly on different resolution and scale.
        /// </summary>
        /// <param name="args">Mouse Args</param>
        /// <returns>The point</returns>
        public static Point GetMouseRelativePosition(this RoutedEventArgs args)
        {
            // The event Source must implement IInputElement, or the cast throws.
            return ((IInputElement)args.Source).GetMouseRelativePosition();
        }
    }
}
