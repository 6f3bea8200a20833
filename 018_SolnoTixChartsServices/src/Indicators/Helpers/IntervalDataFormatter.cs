/*
 * Builds an IntervalDataCollection of PriceBars from an XML document of Candle elements. Low,
 * high, close and open are read from attributes as decimals, and starttime as an OLE Automation
 * date number. Before parsing with the current culture, each value has its commas replaced by the
 * culture's decimal separator. Writing is inherited from the base class.
 */
using System.Xml;
using System.Threading;

using IxneDor.Algo;
using IxneDor.Diagnostics;

using SolnoTix.Charts.Services.Indicators.Implementations;

namespace SolnoTix.Charts.Services.Indicators.Helpers
{
    public class IntervalDataFormatter : DataFormatterBase
    {
        private readonly bool _needConvertSeparator;
        private readonly string _numberDecimalSeparator;

        #region ctor

        public IntervalDataFormatter()
        {
            _numberDecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // When the culture already uses a comma, text is parsed unchanged; under a '.'
            // culture, "1,5" becomes "1.5".
            _needConvertSeparator = _numberDecimalSeparator != ",";
        }

        #endregion

        public override IntervalDataCollection ReadXml(XmlReader reader)
        {
            var intervalDataCollection = new IntervalDataCollection();

            // IsEmptyElement must be read before Read() moves past the root, because afterwards it
            // describes another node; an empty root returns an empty collection.
            reader.MoveToContent();
            var isEmptyElement = reader.IsEmptyElement;

            reader.Read();
            if (isEmptyElement)
            {
                return intervalDataCollection;
            }

            reader.ReadToDescendant("Candle");
            // The loop stops at the first node that is not a Candle element, such as the root's
            // end tag, which ReadEndElement then consumes.
            while ((reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == "Candle"))
            {
                var item = new PriceBar
                               {
                                   Low = this.GetNumericAttribute(reader, "low"),
                                   High = this.GetNumericAttribute(reader, "high"),
                                   Close = this.GetNumericAttribute(reader, "close"),
                                   Open = this.GetNumericAttribute(reader, "open"),
                                   Date = this.ConvertToDataTime(reader.GetAttribute("starttime")),
                               };

                intervalDataCollection.Add(item);

                reader.Read();
            }
            reader.ReadEndElement();

            return intervalDataCollection;
        }

        public decimal ConvertToDecimal(string text)
        {
            // A missing attribute reaches decimal.Parse as null, which throws
            // ArgumentNullException.
            return decimal.Parse(ConvertToNumeric(text));
        }

        public double ConvertToDouble(string text)
        {
            return double.Parse(ConvertToNumeric(text));
        }

        public string ConvertToNumeric(string text)
        {
            if (text == null || !_needConvertSeparator)
            {
                return text;
            }
            return text.Replace(",", _numberDecimalSeparator);
        }

        public System.DateTime ConvertToDataTime(string text)
        {
            // The whole part counts days and the fraction is the time of day, so "2,5" becomes
            // 2.5, which is noon.
            return System.DateTime.FromOADate(double.Parse(ConvertToNumeric(text)));
        }

        private decimal GetNumericAttribute(XmlReader reader, string key)
        {
            return this.ConvertToDecimal(reader.GetAttribute(key));
        }
    }
}
