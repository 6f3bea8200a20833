/*
 * Writes PriceBars as a bars element with one bar element per item and one child element per
 * value, and reads that layout back. ReadXml visits every node: a bar start tag begins a new
 * PriceBar, named child elements fill its fields, and the bar end tag adds it to the collection.
 * Dates are stored as OLE Automation numbers.
 */
using System.Xml;

using IxneDor.Algo;

using SolnoTix.Charts.Services.Indicators.Implementations;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using System;

namespace SolnoTix.Charts.Services.Indicators.Helpers
{
    public class TestDataFormatter : DataFormatterBase
    {
        /// <summary>
        /// Write XMLto the specified writer
        /// </summary>
        /// <param name="writer">The writer</param>
        /// <param name="data">The intervalDataCollection</param>
        public override void WriteXml(XmlWriter writer, IEnumerable<PriceBar> data)
        {
            // The clone can be modified even when the thread's culture is read-only, and the
            // thread's culture itself stays unchanged.
            var cultureInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            // A fixed '.' separator matches the format that ReadContentAsDecimal and
            // ReadContentAsDouble expect when reading, whatever the machine culture.
            cultureInfo.NumberFormat.NumberDecimalSeparator = ".";

            writer.WriteStartElement("bars");
            int counter = 0;
            foreach (var item in data)
            {
                writer.WriteStartElement("bar");
                writer.WriteElementString("open", item.Open.ToString(cultureInfo));
                writer.WriteElementString("close", item.Close.ToString(cultureInfo));
                writer.WriteElementString("high", item.High.ToString(cultureInfo));
                writer.WriteElementString("low", item.Low.ToString(cultureInfo));
                writer.WriteElementString("date", item.Date.ToOADate().ToString(cultureInfo));
                // Holds the bar's zero-based position; ReadXml has no case for counter, so this
                // value is skipped on read.
                writer.WriteElementString("counter", (counter++).ToString(cultureInfo));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        public override IntervalDataCollection ReadXml(XmlReader reader)
        {
            var intervalDataCollection = new IntervalDataCollection();

            // Value elements are expected inside a bar, since item is null until the first bar
            // start tag.
            PriceBar item = null;
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            // Names are matched at any depth, and unlisted names such as bars or
                            // counter fall through without effect.
                            switch (reader.Name)
                            {
                                case "bar":
                                    item = new PriceBar();
                                    break;

                                case "low":
                                    item.Low = ReadDecimal(reader);
                                    break;

                                case "high":
                                    item.High = ReadDecimal(reader);
                                    break;

                                case "open":
                                    item.Open = ReadDecimal(reader);
                                    break;

                                case "close":
                                    item.Close = ReadDecimal(reader);
                                    break;

                                case "date":
                                    item.Date = ReadDate(reader);
                                    break;
                            }
                        }
                        break;

                    case XmlNodeType.EndElement:
                        // A self-closing bar produces no EndElement node, so an empty bar element
                        // is never added.
                        if (reader.Name == "bar")
                        {
                            intervalDataCollection.Add(item);
                        }
                        break;
                }
            }

            return intervalDataCollection;
        }

        private static decimal ReadDecimal(XmlReader reader)
        {
            // Read moves from the start tag onto its text node, and ReadContentAsDecimal then
            // parses that text with XML rules, independent of culture.
            reader.Read();
            return reader.ReadContentAsDecimal();
        }

        private static DateTime ReadDate(XmlReader reader)
        {
            reader.Read();
            // 2.5 in the file becomes the day after 1.0, at noon.
            return DateTime.FromOADate(reader.ReadContentAsDouble());
        }
    }
}
