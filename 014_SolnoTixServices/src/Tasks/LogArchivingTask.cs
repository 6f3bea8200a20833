namespace SolnoTix.Services.Tasks
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Threading;
    using GALVENO.Services.Storage;
    using IxneDor.Logging;

    /// <summary>
    /// Packs the application's log files into one zip file, for instance to attach them to a
    /// report. The logs being written are read shared, so logging goes on meanwhile.
    /// </summary>
    public class LogArchivingTask : RequestBase<CancellableTaskResult>
    {
        private readonly IPathProvider _pathProvider;

        public LogArchivingTask(ILogger loggerFacade, IPathProvider pathProvider)
            : base(loggerFacade)
        {
            _pathProvider = pathProvider;
        }

        /// <summary>
        /// The zip file to write; an existing file is replaced.
        /// </summary>
        public string ArchiveFilePath { get; set; }

        public CancellationToken CancellationToken { get; set; }

        /// <summary>
        /// A failure is reported in the result's Error, not thrown; a cancelled archive is deleted.
        /// </summary>
        protected override CancellableTaskResult GetResult()
        {
            try
            {
                using (var archive = ZipFile(ArchiveFilePath))
                {
                    foreach (var file in Directory.GetFiles(_pathProvider.LogsFolderPath, "*", SearchOption.AllDirectories))
                    {
                        if (CancellationToken.IsCancellationRequested)
                        {
                            break;
                        }

                        var entry = archive.CreateEntry(file.Substring(_pathProvider.LogsFolderPath.Length).TrimStart(Path.DirectorySeparatorChar));
                        using (var source = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                        using (var target = entry.Open())
                        {
                            source.CopyTo(target);
                        }
                    }
                }

                if (CancellationToken.IsCancellationRequested)
                {
                    File.Delete(ArchiveFilePath);
                    return new CancellableTaskResult(null, true);
                }

                return new CancellableTaskResult(null, false);
            }
            catch (Exception e)
            {
                Logger.Warning(e.ToString());
                return new CancellableTaskResult(e.Message, CancellationToken.IsCancellationRequested);
            }
        }

        private static ZipArchive ZipFile(string path)
        {
            return new ZipArchive(new FileStream(path, FileMode.Create, FileAccess.Write), ZipArchiveMode.Create);
        }
    }
}
