/*
 * Coalesces redraw requests. Redraw only increments a version counter, and a render-priority
 * DispatcherTimer that ticks every 50 ms publishes the prepare and redraw events once if the
 * version moved since the previous tick. ForceRedraw increments the version and publishes at once,
 * bypassing both the timer and the enabled flag.
 */
using System;
using System.Windows.Threading;
using GALVENO.Services;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Interfaces;
using Prism.Events;

namespace SolnoTix.Charts.Services
{
    public sealed class DrawingRequestor : IDrawRequestor, IDisposable
    {
        /// <summary>
        /// Published with the prepare event so handlers can tell drawing passes apart.
        /// </summary>
        private long _version;
        private readonly RedrawRequestedEvent _redrawRequestedEvent;
        private readonly DispatcherTimer _timer = new DispatcherTimer(DispatcherPriority.Render);
        private readonly PrepareForDrawingRequestedEvent _prepareForDrawingRequestedEvent;
        /// <summary>
        /// The version seen at the last tick; comparing against it is what merges bursts of
        /// requests.
        /// </summary>
        private long _previousVersion;
        private bool _isDrawingEnabled = true;

        public DrawingRequestor(IEventAggregator eventAggregator, IDispatcher dispatcher)
        {
            if (dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            // The timer starts here, so ticks run from construction on, on the dispatcher of the
            // thread that builds this object.
            this._timer.Interval = TimeSpan.FromMilliseconds(50);
            this._timer.Tick += this.OnTick;
            this._timer.Start();

            this._redrawRequestedEvent = eventAggregator.GetEvent<RedrawRequestedEvent>();
            this._prepareForDrawingRequestedEvent = eventAggregator.GetEvent<PrepareForDrawingRequestedEvent>();
        }

        /// <summary>
        /// Example: three Redraw calls between ticks move the version from 5 to 8, and the next
        /// tick publishes once with 8.
        /// </summary>
        private void OnTick(object sender, EventArgs e)
        {
            if (this._version > this._previousVersion)
            {
                this.DoRedraw();
            }

            // A ForceRedraw between ticks also raises the version, so the next tick redraws once
            // more.
            this._previousVersion = this._version;
        }

        /// <summary>
        /// Setting the current value again does nothing; switching it on forces an immediate redraw
        /// to cover requests dropped while drawing was off.
        /// </summary>
        public bool IsDrawingEnabled
        {
            set
            {
                if (this._isDrawingEnabled == value)
                {
                    return;
                }

                this._isDrawingEnabled = value;

                if (this._isDrawingEnabled)
                {
                    this.ForceRedraw();
                }
            }
        }

        public long Version
        {
            get { return this._version; }
        }

        /// <summary>
        /// While drawing is disabled, requests are dropped rather than queued.
        /// </summary>
        public void Redraw()
        {
            if (this._isDrawingEnabled)
            {
                this._version++;
            }
        }

        /// <summary>
        /// Runs synchronously on the caller's thread and ignores the enabled flag.
        /// </summary>
        public void ForceRedraw()
        {
            this._version++;
            this.DoRedraw();
        }

        /// <summary>
        /// Prepare is published before redraw so handlers of the first can update what the second
        /// draws.
        /// </summary>
        private void DoRedraw()
        {
            this._prepareForDrawingRequestedEvent.Publish(this._version);
            this._redrawRequestedEvent.Publish(null);
        }

        /// <summary>
        /// Only the tick handler is detached, which ends redraws driven by the timer.
        /// </summary>
        public void Dispose()
        {
            if (this._timer != null)
            {
                this._timer.Tick -= this.OnTick;
            }
        }
    }
}
