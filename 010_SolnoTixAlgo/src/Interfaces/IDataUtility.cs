using System;

namespace SolnoTix.Algo.Interfaces
{
    /// <summary>
    /// Defines functionality fo data series
    /// </summary>
    public interface IDataUtility
    {
        /// <summary>
        /// Gets date/time of a bar
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        DateTime GetDate(int index);

        /// <summary>
        /// Gets value that indicates whether is bar is openned.
        /// </summary>
        bool IsBarOpened { get; }
    }
}
