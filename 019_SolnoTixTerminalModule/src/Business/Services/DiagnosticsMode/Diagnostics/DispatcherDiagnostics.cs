namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Threading;
        
    using IxneDor.CSV;
    using IxneDor.Helpers;
    using IxneDor.Logging;
    using GALVENO.Services;
    using GALVENO.Services.Interfaces;



    /// <summary>
    /// Inspects dispatcher performance.
    /// </summary>
    public class DispatcherDiagnostics : DiagnosticsBase, IDispatcherDiagnostics
    {
        private const string DispatcherOperationCsvFileName = "DispatherOperations.csv";

        /// <summary>
        /// DispatcherOperation exposes no public Name or Id, so both are read by reflection once
        /// per type; either can be null if the property is not found.
        /// </summary>
        private static readonly PropertyInfo NameProperty = TypeHelper.GetProperty(typeof(DispatcherOperation), "Name");
        private static readonly PropertyInfo IdProperty = TypeHelper.GetProperty(typeof(DispatcherOperation), "Id");

        /// <summary>
        /// Keyed by operation id so that a completion can be matched to the posting that started
        /// its stopwatch; concurrent because the hooks may be raised off the UI thread.
        /// </summary>
        private readonly ConcurrentDictionary<long, Stopwatch> _stopwatches = new ConcurrentDictionary<long, Stopwatch>();
        private readonly List<OperationInfo> _operationInfos = new List<OperationInfo>();
        private readonly ILogger _logger;
        private readonly IDispatcher _dispatcher;

        /// <summary>
        /// Initializes a new instance of the <see cref="DispatcherDiagnostics" /> class.
        /// </summary>
        public DispatcherDiagnostics(IStorageService storageService, IDispatcher dispatcher, ILogger logger)
            : base(storageService)
        {
            _logger = logger;
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Gets a value indicating whether the diagnostics is active.
        /// </summary>
        public bool IsActive { get; private set; }

        /// <summary>
        /// Gets or sets the path of the result file.
        /// </summary>
        public string Path { get; set; }
      
        /// <inheritdoc/>
        public override void Start(object settings)
        {
            // Without the Id property no posting can be paired with its completion, so the hooks
            // are never attached and IsActive stays false.
            if (IdProperty == null)
            {
                _logger.Warning("Dispatcher Diagnostics could not be started. Id Property was not found");
                return;
            }

            base.Start(settings);
            _dispatcher.OperationPosted += OnOperationPosted;
            _dispatcher.OperationCompleted += OnOperationCompleted;
            IsActive = true;
        }

        /// <inheritdoc/>
        public override void Stop()
        {
            // Guards against a second Stop, or a Stop after a failed Start, which would otherwise
            // write an empty result file again.
            if (!IsActive)
            {
                return;
            }

            base.Stop();
            IsActive = false;
            _dispatcher.OperationPosted -= OnOperationPosted;
            _dispatcher.OperationCompleted -= OnOperationCompleted;
            // Hooks are detached before saving so that no completion adds to the list while it is
            // grouped and averaged.
            SaveResult();
            _operationInfos.Clear();
            _stopwatches.Clear();
        }

        /// <summary>
        /// Saves the result.
        /// </summary>
        private void SaveResult()
        {
            var csvFile = new CsvFile();

            // One row per operation name: name, mean milliseconds, count. For example, timings of
            // 10 and 30 ms for one name give an average of 20 and a count of 2.
            foreach (var operationGroupedByName in _operationInfos.GroupBy(x => x.Name))
            {
                var average = operationGroupedByName.Average(x => x.Time);
                var count = operationGroupedByName.Count();
                var operationResult = new CsvRecord { Fields = { operationGroupedByName.Key, StringUtility.ToInvariantCultureString(average), StringUtility.ToInvariantCultureString(count) } };
                csvFile.Records.Add(operationResult);
            }

            // An explicitly set Path wins over the default file in the diagnostics folder.
            using (var writer = new CsvWriter()) writer.WriteCsv(csvFile, Path ?? GetFilePath(DispatcherOperationCsvFileName));
        }

        /// <summary>
        /// Handles operation posting.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event data.</param>
        private void OnOperationPosted(object sender, DispatcherHookEventArgs e)
        {
            // TryAdd keeps the first stopwatch if the same id is posted twice.
            _stopwatches.TryAdd(GetOperationId(e), Stopwatch.StartNew());
        }

        /// <summary>
        /// Handles operation completed.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event data.</param>
        private void OnOperationCompleted(object sender, DispatcherHookEventArgs e)
        {
            var operationInfo = new OperationInfo
            {
                Name = GetOperationName(e)
            };

            Stopwatch stopwatch;
            // Operations posted before Start have no stopwatch and are dropped rather than
            // recorded with zero time.
            if (_stopwatches.TryRemove(GetOperationId(e), out stopwatch))
            {
                operationInfo.Time = stopwatch.ElapsedMilliseconds;
                _operationInfos.Add(operationInfo);
            }
        }

        /// <summary>
        /// Gets the operation id.
        /// </summary>
        /// <param name="e">The <see cref="DispatcherHookEventArgs"/> instance containing the event data.</param>
        /// <returns>Operation id.</returns>
        private static long GetOperationId(DispatcherHookEventArgs e)
        {
            return (long)IdProperty.GetValue(e.Operation);
        }

        /// <summary>
        /// Gets the operation name.
        /// </summary>
        /// <param name="e">The <see cref="DispatcherHookEventArgs"/> instance containing the event data.</param>
        /// <returns>Operation name.</returns>
        private static string GetOperationName(DispatcherHookEventArgs e)
        {
            return (string)NameProperty.GetValue(e.Operation);
        }

        /// <summary>
        /// Retains detailed info about dispatcher operation.
        /// </summary>
        private class OperationInfo
        {
            /// <summary>
            /// Gets or sets the name.
            /// </summary>
            /// <value>
            /// The name.
            /// </value>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets the time.
            /// </summary>
            /// <value>
            /// The time.
            /// </value>
            public long Time { get; set; }
        }
    }
}
