namespace GALVENO.UI.Services
{
    using System.Windows;
    using System.Windows.Input;
    using GALVENO.UI.Interfaces;

    /// <summary>
    /// Giving access to keyboard and mouse behavior
    /// </summary>
    public class InputService : IInputService
    {
        /// <returns>
        /// True when the argument  is down. false when the  argument is up.
        /// </returns>
        /// <param name="key">The key.</param>
        public bool IsKeyDown(Key key)
        {
            // Reads the WPF keyboard state as of the last processed input message.
            return Keyboard.IsKeyDown(key);
        }

        public bool MouseCapture(IInputElement element)
        {
            // Passing null releases mouse capture.
            return Mouse.Capture(element);
        }
    }
}
