using System;
using System.Threading;
using System.Windows.Forms;
using VALNOTRA.Common;
using Xunit;

namespace Backend.Tests.Common
{
    public class CustomThreadTests
    {
        [Fact]
        public void CompletionIsReportedOnTheStartingUiThread()
        {
            int uiThread = 0, workThread = 0, callbackThread = 0;
            CustomThreadResult result = null;
            CustomThread thread = null;
            Thread ui = new Thread(() =>
            {
                uiThread = Thread.CurrentThread.ManagedThreadId;
                using (Form form = new Form { ShowInTaskbar = false })
                {
                    form.Load += (s, e) => thread = CustomThread.Start("work", () => workThread = Thread.CurrentThread.ManagedThreadId, r =>
                    {
                        callbackThread = Thread.CurrentThread.ManagedThreadId;
                        result = r;
                        form.Close();
                    });
                    Application.Run(form);
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(30)));

            Assert.NotEqual(uiThread, workThread);
            Assert.Equal(uiThread, callbackThread);
            Assert.False(result.IsCancelled);
            Assert.Null(result.Exception);
            Assert.Equal(CustomThreadStatus.Completed, thread.Status);
        }

        [Fact]
        public void CancellationAndExceptionsReachTheCallback()
        {
            ManualResetEvent release = new ManualResetEvent(false);
            CustomThreadResult cancelled = Run(() => release.WaitOne(), t =>
            {
                Assert.Equal(CustomThreadStatus.Running, t.Status);
                t.Cancel();
                release.Set();
            });
            Assert.True(cancelled.IsCancelled);

            InvalidOperationException error = new InvalidOperationException("boom");
            CustomThreadResult failed = Run(() => { throw error; }, t => { });
            Assert.Same(error, failed.Exception);
            Assert.False(failed.IsCancelled);
        }

        private static CustomThreadResult Run(Action work, Action<CustomThread> whileRunning)
        {
            CustomThreadResult result = null;
            ManualResetEvent done = new ManualResetEvent(false);
            SynchronizationContext.SetSynchronizationContext(null);
            CustomThread thread = CustomThread.Start("test", work, r => { result = r; done.Set(); });
            whileRunning(thread);
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)));
            return result;
        }
    }
}
