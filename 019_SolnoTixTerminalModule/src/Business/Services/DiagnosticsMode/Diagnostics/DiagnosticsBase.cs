namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
    using System.IO;

    using GALVENO.Services.Interfaces;
    using GALVENO.Services.Storage;

    /// <summary>
    /// A diagnostic that writes its files into the Diagnostic folder of the storage.
    /// </summary>
    public abstract class DiagnosticsBase : IDiagnostics
    {
        protected DiagnosticsBase(IStorageService storageService)
        {
            this.StorageService = storageService;
        }

        protected IStorageService StorageService { get; }

        /// <summary>
        /// The settings the diagnostic was started with.
        /// </summary>
        protected object Settings { get; private set; }

        /// <inheritdoc/>
        public virtual void Start(object settings)
        {
            this.Settings = settings;
        }

        /// <inheritdoc/>
        public virtual void Stop()
        {
        }

        /// <summary>
        /// The full path of a file of this diagnostic.
        /// </summary>
        protected string GetFilePath(string fileName)
        {
            return Path.Combine(this.StorageService.PathBuilder.GetFolderPath(FolderType.Diagnostic), fileName);
        }
    }
}
