using System;

namespace VALNOTRA.Common
{
    /// <summary>
    /// The result handed to the callback of a custom thread when its work ends.
    /// </summary>
    public class CustomThreadResult
    {
        /// <summary>
        /// Indicates whether the thread was cancelled before its work ended.
        /// </summary>
        public bool IsCancelled { get; set; }

        /// <summary>
        /// The exception thrown by the work, or null.
        /// </summary>
        public Exception Exception { get; set; }
    }
}
