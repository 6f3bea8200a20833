using System.Collections.Generic;
using System.IO;

using IxneDor.Algo;
using IxneDor.Diagnostics;

using SolnoTix.Charts.Services.Indicators.Implementations;

using System.Xml;

namespace SolnoTix.Charts.Services.Indicators.Helpers
{
    /// <summary>
    /// Represents the base class for the interval data serializer
    /// </summary>
    public abstract class DataFormatterBase
    {
        /// <summary>
        /// Writes the specified intervalData into the stream
        /// </summary>
        /// <param name="stream">The stream</param>
        /// <param name="data">The intervalData</param>
        public void Write(Stream stream, IEnumerable<PriceBar> data)
        {
            var settings = new XmlWriterSettings
            {
                ConformanceLevel = ConformanceLevel.Document,
                Indent = true,
                IndentChars = "\t",
            };
            using (var writer = XmlWriter.Create(stream, settings))
            {
                WriteXml(writer, data);
            }
        }

        /// <summary>
        /// Writes the specified intervalData into file
        /// </summary>
        /// <param name="fileName">The file name</param>
        /// <param name="data">The intervalData</param>
        public void Write(string fileName, IEnumerable<PriceBar> data)
        {
            // FileMode.Create truncates any file already there.
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Write(stream, data);
            }
        }

        /// <summary>
        /// Read instance from specified stream
        /// </summary>
        /// <param name="stream">The stream</param>
        /// <returns>The intervalData</returns>
        public IntervalDataCollection Read(Stream stream)
        {
            var settings = new XmlReaderSettings
            {
                ConformanceLevel = ConformanceLevel.Document
            };

            using (var reader = XmlReader.Create(stream, settings))
            {
                return ReadXml(reader);
            }
        }

        /// <summary>
        /// Read instance from specified file
        /// </summary>
        /// <param name="fileName">The file name</param>
        /// <returns>The indexcollection</returns>
        public IntervalDataCollection Read(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                return Read(stream);
            }
        }

        /// <summary>
        /// Read instance from specified content
        /// </summary>
        /// <param name="content">The content</param>
        /// <returns>The intervalDataCollection</returns>
        public IntervalDataCollection ReadFromString(string content)
        {
            var settings = new XmlReaderSettings
            {
                ConformanceLevel = ConformanceLevel.Document
            };

            using (var reader = XmlReader.Create(new StringReader(content), settings))
            {
                return ReadXml(reader);
            }
        }

        /// <summary>
        /// Reads one document of bars; each subclass decides the element layout.
        /// </summary>
        public abstract IntervalDataCollection ReadXml(XmlReader reader);

        /// <summary>
        /// Write XMLto the specified writer
        /// </summary>
        /// <param name="writer">The writer</param>
        /// <param name="data">The intervalDataCollection</param>
        public virtual void WriteXml(XmlWriter writer, IEnumerable<PriceBar> data)
        {
        }
    }
}
