using System;
using System.Threading;
using System.Collections.Concurrent;
using VALNOTRA.Common;
using Xunit;

namespace Backend.Tests.Common
{
    public class CustomThreadTests
    {
        [Fact]
        public void CompletionIsReportedOnTheStartingThreadThroughItsContext()
        {
            // A UI thread's context runs posted callbacks on that thread; this one does the same with a queue it pumps.
            BlockingCollection<Action> queue = new BlockingCollection<Action>();
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new QueueContext(queue));
            try
            {
                int starter = Thread.CurrentThread.ManagedThreadId, workThread = 0, callbackThread = 0;
                CustomThreadResult result = null;
                // The callback is posted to the current context, here the queue, and does not run
                // on the worker.
                CustomThread thread = CustomThread.Start("work", () => workThread = Thread.CurrentThread.ManagedThreadId, r =>
                {
                    callbackThread = Thread.CurrentThread.ManagedThreadId;
                    result = r;
                });
                Action posted;
                // The 30-second wait bounds the test if nothing is posted. Running the action on
                // this thread is what puts the callback on the starting thread.
                Assert.True(queue.TryTake(out posted, TimeSpan.FromSeconds(30)));
                posted();

                Assert.NotEqual(starter, workThread);
                Assert.Equal(starter, callbackThread);
                Assert.False(result.IsCancelled);
                Assert.Null(result.Exception);
                Assert.Equal(CustomThreadStatus.Completed, thread.Status);
            }
            finally
            {
                // A leftover QueueContext would post later callbacks to a queue that nobody pumps.
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        private class QueueContext : SynchronizationContext
        {
            private readonly BlockingCollection<Action> queue;

            public QueueContext(BlockingCollection<Action> queue)
            {
                this.queue = queue;
            }

            /// <summary>
            /// Only Post is overridden. A callback reaches this thread only when the test takes it
            /// from the queue.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                queue.Add(() => d(state));
            }
        }

        [Fact]
        public void CancellationAndExceptionsReachTheCallback()
        {
            ManualResetEvent release = new ManualResetEvent(false);
            // The work blocks until released, so Status is still Running when Cancel is called.
            // The result still reports cancellation even though the work then returns normally.
            CustomThreadResult cancelled = Run(() => release.WaitOne(), t =>
            {
                Assert.Equal(CustomThreadStatus.Running, t.Status);
                t.Cancel();
                release.Set();
            });
            Assert.True(cancelled.IsCancelled);

            InvalidOperationException error = new InvalidOperationException("boom");
            CustomThreadResult failed = Run(() => { throw error; }, t => { });
            // The thrown instance itself must reach the result, not a wrapper.
            Assert.Same(error, failed.Exception);
            Assert.False(failed.IsCancelled);
        }

        private static CustomThreadResult Run(Action work, Action<CustomThread> whileRunning)
        {
            CustomThreadResult result = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // With no context, the callback is not posted behind this thread, which blocks in
            // WaitOne below.
            SynchronizationContext.SetSynchronizationContext(null);
            CustomThread thread = CustomThread.Start("test", work, r => { result = r; done.Set(); });
            whileRunning(thread);
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)));
            return result;
        }
    }
}
