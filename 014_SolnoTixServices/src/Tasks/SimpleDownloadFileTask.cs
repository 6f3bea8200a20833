namespace SolnoTix.Services.Tasks
{
    using System.IO;
    using IxneDor.Logging;

    /// <summary>
    /// Downloads the file at Url to Destination, creating the destination folder.
    /// </summary>
    public class SimpleDownloadFileTask : RequestBase<string>
    {
        public SimpleDownloadFileTask(ILogger loggerFacade)
            : base(loggerFacade)
        {
        }

        public string Url { get; set; }

        /// <summary>
        /// Full path of the file to write; the result is this path.
        /// </summary>
        public string Destination { get; set; }

        protected override string GetResult()
        {
            var folder = Path.GetDirectoryName(Destination);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            using (var client = new System.Net.WebClient())
            {
                client.DownloadFile(Url, Destination);
            }

            return Destination;
        }
    }
}
