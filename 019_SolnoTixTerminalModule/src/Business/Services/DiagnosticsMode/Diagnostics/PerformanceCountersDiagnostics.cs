/*
 * Samples the string sources from the factory on each timer callback and appends every sample as
 * one CSV row. The whole table is written to Counters.csv on stop. Column headers are the source
 * names taken at construction. After Stop, the timer and the disposable sources are disposed, the
 * source list is empty and File is null.
 */
namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using IxneDor.CSV;
    using IxneDor.Collections;
    using IxneDor.Diagnostics;
    using GALVENO.Services;
    using GALVENO.Services.Interfaces;



    /// <summary>
    /// Collects performance counters.
    /// </summary>
    public class PerformanceCountersDiagnostics : DiagnosticsBase
    {
        private readonly List<IStringSource> _performanceCounters = new List<IStringSource>();
        private readonly ITimer _timer;

        public PerformanceCountersDiagnostics(IStorageService storageService, IStringSourceFactory stringSourceFactory, ITimer timer)
            : base(storageService)
        {
            _timer = timer;
            _timer.Init(1000, 0, OnTimer);
            File = new CsvFile();
            _performanceCounters.AddRange(stringSourceFactory.GetPerformanceCounters());
            // Headers are added in list order, which is the same order AddValues uses for each
            // row's fields, so columns line up.
            _performanceCounters.Select(e => e.Name).ForEach(File.Headers.Add);
        }

        /// <summary>
        /// Gets the file.
        /// </summary>
        /// <value>
        /// The file.
        /// </value>
        internal CsvFile File { get; private set; }

        /// <inheritdoc/>
        public override void Start(object settings)
        {
            base.Start(settings);
            _timer.Start();
        }

        /// <inheritdoc/>
        public override void Stop()
        {
            base.Stop();
            ((IDisposable)_timer).Dispose();
            // Only sources that implement IDisposable, such as PerformanceCounterSource, are
            // disposed. The time source is not.
            _performanceCounters.OfType<IDisposable>().ForEach(e => e.Dispose());
            _performanceCounters.Clear();
            using (var writer = new CsvWriter()) writer.WriteCsv(File, GetFilePath("Counters.csv"));
            File = null;
        }

        private void OnTimer()
        {
            AddValues();
        }

        private void AddValues()
        {
            var rec = new CsvRecord();
            // A counter that fails to read yields an empty string rather than skipping its field,
            // which keeps the row aligned with the headers.
            _performanceCounters.ForEach(e => rec.Fields.Add(e.GetValue()));
            File.Records.Add(rec);
        }
    }
}
