/*
 * Exercises CiPubSubEvent for each thread option. Publisher-thread handlers run inside Publish and
 * are subject to their filters; background handlers run on another thread after Publish returns;
 * UI-thread handlers run only when the event's synchronization context runs the posts. A handler's
 * exception goes to the static SubscriptionExceptionHandler.Default, which one test swaps for a
 * recording handler and then restores. The last test checks that unsubscribing by token, by action
 * or by task delegate stops later deliveries.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GALVENO.Services.CiPrism;
using Prism.Events;
using Xunit;

namespace SolnoTix.Tests.Services
{
    /// <summary>
    /// 020's CiPubSubEvent: a published payload reaches each subscriber on the thread option it asked
    /// for, and no longer once unsubscribed.
    /// </summary>
    public class CiPrismEventTests
    {
        /// <summary>
        /// Upper bound for every blocking wait, so a failing test ends instead of hanging.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [Fact]
        public void PublisherThreadSubscribersRunInsidePublishAndAHandlerFaultStaysThere()
        {
            var pubSubEvent = new CiPubSubEvent<int>();
            var seen = new List<string>();
            int publisherThread = Thread.CurrentThread.ManagedThreadId;
            // This handler is subscribed first and throws on every payload, yet the handlers after
            // it still receive each payload, as the expected list shows.
            pubSubEvent.Subscribe(p => throw new InvalidOperationException("handler fault"), ThreadOption.PublisherThread, true);
            pubSubEvent.Subscribe(p => seen.Add(p + "@" + (Thread.CurrentThread.ManagedThreadId == publisherThread)), ThreadOption.PublisherThread, true);
            // The filter passes only even payloads, so this handler sees 4 but not 3.
            pubSubEvent.Subscribe(p => seen.Add("even " + p), ThreadOption.PublisherThread, true, p => p % 2 == 0);

            // The fault goes to the subscriptions' exception handler (here one that records it, so it
            // is not raised on the context another test's aggregator captured).
            var handled = new RecordingExceptionHandler();
            // The default is static, so it is restored in finally even if Publish throws.
            var previous = SubscriptionExceptionHandler.Default;
            SubscriptionExceptionHandler.Default = handled;
            try
            {
                pubSubEvent.Publish(3);
                pubSubEvent.Publish(4);
            }
            finally
            {
                SubscriptionExceptionHandler.Default = previous;
            }

            Assert.Equal(new[] { "3@True", "4@True", "even 4" }, seen);
            // One recorded exception per publish, both from the throwing handler.
            Assert.Equal(2, handled.Faults.Count);
        }

        [Fact]
        public void BackgroundSubscribersRunOnAnotherThreadAfterPublishReturns()
        {
            var pubSubEvent = new CiPubSubEvent<string>();
            int publisherThread = Thread.CurrentThread.ManagedThreadId;
            var gate = new ManualResetEventSlim();
            var done = new TaskCompletionSource<int>();
            // The handler waits on the gate before completing the task, so the task cannot finish
            // before the gate is set; that is what lets the next assert prove Publish returned
            // first.
            pubSubEvent.Subscribe(p => { gate.Wait(Wait); done.SetResult(Thread.CurrentThread.ManagedThreadId); }, ThreadOption.BackgroundThread, true);

            pubSubEvent.Publish("x");
            Assert.False(done.Task.IsCompleted);
            gate.Set();

            // The test thread blocks here, so the pool cannot hand it the subscriber's work.
            Assert.True(done.Task.Wait(Wait));
            // The thread id the handler recorded differs from the test thread's.
            Assert.NotEqual(publisherThread, done.Task.Result);
        }

        [Fact]
        public void UiThreadSubscribersRunWhenTheUiContextRunsThePost()
        {
            var ui = new QueueContext();
            // UI-thread handlers are posted to the context set here.
            var pubSubEvent = new CiPubSubEvent<int> { SynchronizationContext = ui };
            var seen = new List<int>();
            pubSubEvent.Subscribe(seen.Add, ThreadOption.UIThread, true);

            pubSubEvent.Publish(7);
            // Publish has only queued the call; nothing has run yet.
            Assert.Empty(seen);
            ui.RunPosted();
            Assert.Equal(new[] { 7 }, seen);

            // An event made off the UI thread has no context to post to.
            Assert.Throws<InvalidOperationException>(() => new CiPubSubEvent<int>().Subscribe(seen.Add, ThreadOption.UIThread, true));
        }

        [Fact]
        public async Task UnsubscribedHandlersGetNothing()
        {
            var pubSubEvent = new CiPubSubEvent<int>();
            var seen = new List<string>();
            Action<int> byAction = p => seen.Add("action " + p);
            Func<int, Task> byTask = p => { seen.Add("task " + p); return Task.CompletedTask; };
            // byTask is subscribed twice, yet the expected list has "task 1" only once.
            var token = pubSubEvent.Subscribe(p => seen.Add("token " + p), ThreadOption.PublisherThread, true);
            pubSubEvent.Subscribe(byAction, ThreadOption.PublisherThread, true);
            pubSubEvent.SubscribeTask(byTask);
            pubSubEvent.SubscribeTask(byTask);

            pubSubEvent.Publish(1);
            pubSubEvent.Unsubscribe(token);
            pubSubEvent.Unsubscribe(byAction);
            pubSubEvent.UnsubscribeTask(byTask);
            pubSubEvent.Publish(2);
            // Yields once before the asserts, giving task handlers that run after Publish a turn.
            await Task.Yield();

            Assert.Equal(new[] { "token 1", "action 1", "task 1" }, seen);
            Assert.False(pubSubEvent.Contains(token));
            Assert.False(pubSubEvent.Contains(byAction));
        }

        /// <summary>
        /// A UI context whose posts run when the test says.
        /// </summary>
        private sealed class QueueContext : SynchronizationContext
        {
            private readonly Queue<Tuple<SendOrPostCallback, object>> _posted = new Queue<Tuple<SendOrPostCallback, object>>();

            /// <summary>
            /// Queues the callback instead of running it, so posted work waits for RunPosted.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => this._posted.Enqueue(Tuple.Create(d, state));

            public void RunPosted()
            {
                // Runs posts in the order they were queued, including any that are posted while
                // the queue is running.
                while (this._posted.Count > 0)
                {
                    var post = this._posted.Dequeue();
                    post.Item1(post.Item2);
                }
            }
        }
    
        private sealed class RecordingExceptionHandler : SubscriptionExceptionHandler
        {
            /// <summary>
            /// Exceptions passed to Handle, in the order they arrived.
            /// </summary>
            public List<Exception> Faults { get; } = new List<Exception>();

            public override void Handle(Exception exception)
            {
                this.Faults.Add(exception);
            }
        }
    }
}
