namespace GALVENO.Services.Time
{
    using System;

    /// <summary>
    /// A timer that raises Tick on the UI thread, so that view models can be tested without one.
    /// </summary>
    public interface IDispatcherTimer
    {
        TimeSpan Interval { get; set; }

        bool IsEnabled { get; }

        event EventHandler Tick;

        void Start();

        void Stop();
    }
}
