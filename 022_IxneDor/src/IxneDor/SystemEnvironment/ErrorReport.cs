using System;
using System.Xml.Linq;

namespace IxneDor.SystemEnvironment
{
    /// <summary>
    /// A report of an unhandled exception with the machine and application it happened on, as XML
    /// the user can copy or save and send.
    /// </summary>
    public class ErrorReport
    {
        private readonly XDocument _document;

        private ErrorReport(XDocument document)
        {
            this._document = document;
        }

        /// <summary>
        /// Builds the report of the exception, under the title, for the application version.
        /// </summary>
        public static ErrorReport CreateReport(Exception exception, string title, Version version)
        {
            var report = new XElement(
                "ErrorReport",
                new XAttribute("Title", title ?? string.Empty),
                new XElement("Date", DateTime.Now.ToString("o")),
                new XElement(
                    "Application",
                    new XElement("Version", version?.ToString() ?? string.Empty),
                    new XElement("CommandLine", Environment.CommandLine)),
                new XElement(
                    "Environment",
                    new XElement("OSVersion", Environment.OSVersion.VersionString),
                    new XElement("Is64BitProcess", Environment.Is64BitProcess),
                    new XElement("ClrVersion", Environment.Version.ToString()),
                    new XElement("ProcessorCount", Environment.ProcessorCount),
                    new XElement("WorkingSet", Environment.WorkingSet)),
                CreateException(exception));
            return new ErrorReport(new XDocument(report));
        }

        /// <summary>
        /// Returns the report as XML text.
        /// </summary>
        public string GetXml()
        {
            return this._document.ToString();
        }

        private static XElement CreateException(Exception exception)
        {
            if (exception == null)
            {
                return null;
            }

            return new XElement(
                "Exception",
                new XAttribute("Type", exception.GetType().FullName),
                new XElement("Message", exception.Message),
                new XElement("Source", exception.Source ?? string.Empty),
                new XElement("StackTrace", exception.StackTrace ?? string.Empty),
                CreateException(exception.InnerException));
        }
    }
}
