/*
 * Captures WCF message logging into a wcf.svclog XML trace file while diagnostics runs. The static
 * constructor uses reflection on a non-public static field of TraceSource to find the live source
 * named System.ServiceModel.MessageLogging. Start attaches an XmlWriterTraceListener to that
 * source, and Stop flushes, closes and detaches it. If the field or the source is not found,
 * TraceSource stays null and the listener is created but attached to nothing.
 */
namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
    using System.Linq;
    using System.Reflection;

    
    using GALVENO.Services;
    using GALVENO.Services.Interfaces;



    /// <summary>
    /// Traces wcf calls.
    /// </summary>
    public class WcfDiagnostics : DiagnosticsBase
    {
        private XmlWriterTraceListener _listener;

        private static readonly TraceSource TraceSource;

        /// <inheritdoc />
        public WcfDiagnostics(IStorageService storageService)
            : base(storageService)
        {
        }

        static WcfDiagnostics()
        {
            var field = typeof(TraceSource).GetField("tracesources", BindingFlags.Static | BindingFlags.NonPublic);
            if (field == null)
            {
                return;
            }

            var traceSources = (List<WeakReference>)field.GetValue(null);
            lock (traceSources)
            {
                // The list holds weak references, so collected entries are skipped and the first
                // live source with the message-logging name is taken.
                TraceSource = traceSources
                    .Where(weakReference => weakReference.IsAlive)
                    .Select(weakReference => weakReference.Target as TraceSource)
                    .FirstOrDefault(e => e != null && e.Name == "System.ServiceModel.MessageLogging");
            }
        }

        /// <inheritdoc />
        public override void Start(object settings)
        {
            base.Start(settings);

            _listener = new XmlWriterTraceListener(GetFilePath("wcf.svclog"));
            TraceSource?.Listeners.Add(_listener);
        }

        /// <inheritdoc />
        public override void Stop()
        {
            // Stop without a prior Start returns here, before base.Stop.
            if (_listener == null)
            {
                return;
            }

            // Flushing before closing writes pending trace data to the file. The listener is then
            // detached so the source stops writing to it.
            Trace.Flush();
            _listener.Flush();
            _listener.Close();
            _listener.Dispose();
            TraceSource?.Listeners.Remove(_listener);
            _listener = null;
            base.Stop();
        }
    }
}
