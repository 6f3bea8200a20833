namespace IxneDor.Tasks
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Runs tasks on a fixed number of single-threaded-apartment threads, for work that needs STA
    /// (clipboard, COM, WPF objects made off the UI thread).
    /// </summary>
    public sealed class StaTaskScheduler : TaskScheduler, IDisposable
    {
        private readonly BlockingCollection<Task> _tasks = new BlockingCollection<Task>();
        private readonly List<Thread> _threads;

        /// <summary>
        /// Starts the given number of STA background threads.
        /// </summary>
        public StaTaskScheduler(int numberOfThreads)
        {
            if (numberOfThreads < 1)
                throw new ArgumentOutOfRangeException(nameof(numberOfThreads));

            this._threads = Enumerable.Range(0, numberOfThreads).Select(i =>
            {
                var thread = new Thread(this.Run) { IsBackground = true, Name = "StaTaskScheduler " + i };
                thread.SetApartmentState(ApartmentState.STA);
                return thread;
            }).ToList();

            this._threads.ForEach(e => e.Start());
        }

        /// <inheritdoc />
        public override int MaximumConcurrencyLevel => this._threads.Count;

        /// <summary>
        /// Lets the queued tasks finish, then ends the threads.
        /// </summary>
        public void Dispose()
        {
            if (this._tasks.IsAddingCompleted)
                return;

            this._tasks.CompleteAdding();
            foreach (var thread in this._threads)
                thread.Join();

            this._tasks.Dispose();
        }

        /// <inheritdoc />
        protected override void QueueTask(Task task)
        {
            this._tasks.Add(task);
        }

        /// <inheritdoc />
        protected override IEnumerable<Task> GetScheduledTasks()
        {
            return this._tasks.ToArray();
        }

        /// <inheritdoc />
        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return Thread.CurrentThread.GetApartmentState() == ApartmentState.STA
                   && this._threads.Contains(Thread.CurrentThread)
                   && this.TryExecuteTask(task);
        }

        private void Run()
        {
            foreach (var task in this._tasks.GetConsumingEnumerable())
                this.TryExecuteTask(task);
        }
    }
}
