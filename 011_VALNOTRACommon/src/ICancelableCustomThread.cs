using System;

namespace VALNOTRA.Common
{
    /// <summary>
    /// This interface declares the methods of a thread which can be cancelled.
    /// </summary>
    public interface ICancelableCustomThread : ICustomThread, IDisposable
    {
        /// <summary>
        /// Issues a cancellation request and returns immediately, without waiting for the thread to finish.
        /// At this point, the CustomThread method can poll for cancellation and do whatever custom steps are needed to shut down the thread.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Indicates whether cancellation has been requested.
        /// </summary>
        bool IsCancelled { get; }
    }
}
