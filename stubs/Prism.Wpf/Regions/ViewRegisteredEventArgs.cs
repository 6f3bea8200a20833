// Stand-in for Prism.Wpf: Prism.Regions.ViewRegisteredEventArgs.
namespace Prism.Regions
{
    using System;

    /// <summary>
    /// Tells that a view was registered with a region name.
    /// </summary>
    public class ViewRegisteredEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public ViewRegisteredEventArgs(string regionName, Func<object> getViewDelegate)
        {
            RegionName = regionName;
            GetView = getViewDelegate;
        }

        /// <summary>
        /// Gets the region name.
        /// </summary>
        public string RegionName { get; }

        /// <summary>
        /// Gets the function that makes the view.
        /// </summary>
        public Func<object> GetView { get; }
    }
}
