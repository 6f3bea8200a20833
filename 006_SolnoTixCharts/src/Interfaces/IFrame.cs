using IxneDor.Interfaces;
using System;
using System.Windows;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface IFrame
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        Guid Id { get; set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        FrameType Type { get; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        GridLength Height { get; set; }

        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        /// <value>
        /// The container.
        /// </value>
        IContainer Container { get; set; }
    }
}
