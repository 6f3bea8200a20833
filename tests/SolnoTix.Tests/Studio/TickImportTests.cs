/*
 * Checks the studio's tick import and the change notifications of its data collections. The first
 * test writes a semicolon-separated CSV with quoted fields and one unparsable row, loads it, saves
 * the ticks as XML and loads that back. The second test applies indexer assignment, RemoveAt and
 * Clear to a tick collection and to a bar collection, and requires the same notification sequence
 * from both.
 */
using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using IxneDor.Algo;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;
using Xunit;

namespace SolnoTix.Tests.Studio
{
    /// <summary>
    /// The studio's tick import (015 TickDataCollection on the framework's CSV reader and XML serializer).
    /// </summary>
    public class TickImportTests
    {
        [Fact]
        public void CsvTicksAreReadWithTheDetectedSeparatorAndSavedAndLoadedAsXml()
        {
            // The invariant culture reads "1.1000" with a dot decimal separator on any machine.
            // The old culture is restored in finally.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var folder = Path.Combine(Path.GetTempPath(), "solnotix-ticks-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var csv = Path.Combine(folder, "ticks.csv");
                // A header row and three data rows. The second row has "oops" as Bid, so only rows
                // one and three survive. The header's Bid and the third row's date are quoted.
                File.WriteAllText(csv, "Date;Time;\"Bid\";Ask\n2024-01-02;10:00:00;1.1000;1.1002\n2024-01-02;10:00:01;oops;1.1003\n\"2024-01-02\";10:00:02;1.1001;1.1004\n");

                // The result is a TickDataCollection, which the cast before SaveToFile relies on.
                IList<Tick> ticks = TickDataCollection.LoadFromFile(csv);

                // The unparsable row is skipped; quoted fields and the time column are read.
                Assert.Equal(new[] { new DateTime(2024, 1, 2, 10, 0, 0), new DateTime(2024, 1, 2, 10, 0, 2) }, ticks.Select(t => t.Date).ToArray());
                Assert.Equal(new[] { 1.1000m, 1.1001m }, ticks.Select(t => t.Bid).ToArray());
                Assert.Equal(new[] { 1.1002m, 1.1004m }, ticks.Select(t => t.Ask).ToArray());

                var xml = Path.Combine(folder, "ticks.xml");
                ((TickDataCollection)ticks).SaveToFile(xml);
                // Round trip: the Ask values read from the XML must equal those read from the CSV.
                IList<Tick> loaded = TickDataCollection.LoadFromFile(xml);
                Assert.Equal(ticks.Select(t => t.Ask).ToArray(), loaded.Select(t => t.Ask).ToArray());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TickAndBarCollectionsNotifyAssignmentByDateRemovalByPositionAndClearing()
        {
            var start = new DateTime(2024, 1, 2, 10, 0, 0);

            var ticks = new TickDataCollection(new[] { new Tick { Date = start, Bid = 1.1m, Ask = 1.2m }, new Tick { Date = start.AddSeconds(1), Bid = 1.1m, Ask = 1.2m } });
            var tickChanges = Watch(ticks);
            // Assigning at a date not yet present appends, and is seen as "Count 3" then "Add".
            // Assigning at an existing date replaces, which is seen as "Replace" with no count
            // notice.
            ticks[start.AddSeconds(2)] = new Tick { Date = start.AddSeconds(2), Bid = 1.3m, Ask = 1.4m };
            ticks[start] = new Tick { Date = start, Bid = 1.0m, Ask = 1.1m };
            // RemoveAt raises Remove before the count notice, while Clear raises "Count 0" before
            // Reset.
            ticks.RemoveAt(0);
            ticks.Clear();

            // The bar collection goes through the same four steps, a minute apart, and must give
            // the identical list.
            var bars = new IntervalDataCollection();
            bars.Add(new PriceBar { Date = start, Open = 1, High = 2, Low = 1, Close = 2 });
            bars.Add(new PriceBar { Date = start.AddMinutes(1), Open = 2, High = 3, Low = 2, Close = 3 });
            var barChanges = Watch(bars);
            bars[start.AddMinutes(2)] = new PriceBar { Date = start.AddMinutes(2), Open = 3, High = 4, Low = 3, Close = 4 };
            bars[start] = new PriceBar { Date = start, Open = 1, High = 3, Low = 1, Close = 3 };
            bars.RemoveAt(0);
            bars.Clear();

            // Each change reaches the listeners, and Count is announced with the new count.
            var expected = new[] { "Count 3", "Add", "Replace", "Remove", "Count 2", "Count 0", "Reset" };
            Assert.Equal(expected, tickChanges);
            Assert.Equal(expected, barChanges);
        }

        /// <summary>
        /// Records, in the order raised, each CollectionChanged action by name and each Count
        /// PropertyChanged with the count read at that moment. Other property names are ignored.
        /// </summary>
        private static List<string> Watch(IDataSeriesCollection collection)
        {
            var changes = new List<string>();
            collection.CollectionChanged += (s, e) => changes.Add(e.Action.ToString());
            collection.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Count")
                {
                    changes.Add("Count " + collection.Count);
                }
            };
            return changes;
        }
    }
}
