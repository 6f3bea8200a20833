using SolnoTix.Charts.Drawing;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface ILayer
    {
        /// <summary>
        /// Draws the specified graphics.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        void Draw(IDrawingContext graphics);
    }
}
