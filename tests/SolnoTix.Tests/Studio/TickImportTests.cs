using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CydaFen.DeveloperModule.Business.QuoteStorage;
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
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var folder = Path.Combine(Path.GetTempPath(), "solnotix-ticks-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var csv = Path.Combine(folder, "ticks.csv");
                File.WriteAllText(csv, "Date;Time;\"Bid\";Ask\n2024-01-02;10:00:00;1.1000;1.1002\n2024-01-02;10:00:01;oops;1.1003\n\"2024-01-02\";10:00:02;1.1001;1.1004\n");

                IList<Tick> ticks = TickDataCollection.LoadFromFile(csv);

                // The unparsable row is skipped; quoted fields and the time column are read.
                Assert.Equal(new[] { new DateTime(2024, 1, 2, 10, 0, 0), new DateTime(2024, 1, 2, 10, 0, 2) }, ticks.Select(t => t.Date).ToArray());
                Assert.Equal(new[] { 1.1000m, 1.1001m }, ticks.Select(t => t.Bid).ToArray());
                Assert.Equal(new[] { 1.1002m, 1.1004m }, ticks.Select(t => t.Ask).ToArray());

                var xml = Path.Combine(folder, "ticks.xml");
                ((TickDataCollection)ticks).SaveToFile(xml);
                IList<Tick> loaded = TickDataCollection.LoadFromFile(xml);
                Assert.Equal(ticks.Select(t => t.Ask).ToArray(), loaded.Select(t => t.Ask).ToArray());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Directory.Delete(folder, true);
            }
        }
    }
}
