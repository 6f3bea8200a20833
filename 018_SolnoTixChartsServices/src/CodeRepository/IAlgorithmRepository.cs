using System;
using IxneDor.Interfaces;
using GALVENO.Services.Storage;
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.Charts.Services.CodeRepository
{
    /// <summary>
    /// Start and Stop control the package removal subscription; the type lists are filled at
    /// construction.
    /// </summary>
    public interface IAlgorithmRepository : IRunnable
    {
        /// <summary>
        /// Gets all user indicators.
        /// </summary>
        Type[] Indicators { get; }

        /// <summary>
        /// Gets all user trading systems.
        /// </summary>
        Type[] TradingSystems { get; }

        /// <summary>
        /// Gets all system indicators.
        /// </summary>
        Type[] SystemIndicators { get; }

        /// <summary>
        /// Gets all system trading systems.
        /// </summary>
        Type[] SystemTradingSystems { get; }

        /// <summary>
        /// Gets default folder path.
        /// </summary>
        string GetCodeFolder(FolderType folderType);

        /// <summary>
        /// Gets folder path where publish indicators/ trading systems.
        /// </summary>
        string GetPublishFolder(PackageType type);
    }
}
