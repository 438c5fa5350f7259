using System;
using System.Threading;

namespace VALNOTRA.Common
{
    /// <summary>
    /// Runs a piece of work on a background thread and calls back when it ends.
    /// The callback runs on the thread that started the work when that thread has a synchronization context (a UI thread).
    /// </summary>
    public class CustomThread : ICancelableCustomThread
    {
        private readonly Action work;
        private readonly CustomThreadCallback callback;
        private readonly SynchronizationContext context;
        private volatile CustomThreadStatus status = CustomThreadStatus.Ready;
        private volatile bool isCancelled;

        private CustomThread(string name, Action work, CustomThreadCallback callback)
        {
            ID = Guid.NewGuid();
            ThreadName = name;
            ParentID = Thread.CurrentThread.ManagedThreadId;
            this.work = work;
            this.callback = callback;
            context = SynchronizationContext.Current;
        }

        /// <summary>
        /// Starts the work on a background thread; callback receives the result when it ends.
        /// </summary>
        public static CustomThread Start(string name, Action work, CustomThreadCallback callback)
        {
            CustomThread thread = new CustomThread(name, work, callback);
            thread.status = CustomThreadStatus.Running;
            new Thread(thread.Run) { IsBackground = true, Name = name }.Start();
            return thread;
        }

        private void Run()
        {
            CustomThreadResult result = new CustomThreadResult();
            try
            {
                work();
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            result.IsCancelled = isCancelled;
            status = CustomThreadStatus.Completed;
            if (callback == null) return;
            if (context != null)
            {
                context.Post(state => callback(result), null);
            }
            else
            {
                callback(result);
            }
        }

        public Guid ID { get; private set; }

        public CustomThreadStatus Status
        {
            get { return status; }
        }

        public string ThreadName { get; set; }

        public int ParentID { get; private set; }

        public void Cancel()
        {
            isCancelled = true;
        }

        public bool IsCancelled
        {
            get { return isCancelled; }
        }

        public void Dispose()
        {
            Cancel();
        }
    }
}
