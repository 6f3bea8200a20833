using System.Drawing;

namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a template for a simple <see cref="IBalloonBaseTemplate">balloon</see>.
    /// </summary>
    public interface IBalloonTemplate : IBalloonBaseTemplate
    {
        /// <summary>
        /// Gets label color.
        /// </summary>
        Color LabelColor
        {
            get;
        }

        /// <summary>
        /// Gets border color.
        /// </summary>
        Color BorderColor
        {
            get;
        }
    }
}
