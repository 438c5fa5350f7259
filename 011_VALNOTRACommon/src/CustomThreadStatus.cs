using System.Threading;

namespace VALNOTRA.Common
{
    #region  enum CustomThreadStatus

    /// <summary>
    /// Possible Status of the Thread object.
    /// </summary>
    public enum CustomThreadStatus
    {
        /// <summary>
        /// The thread has just been created.
        /// </summary>
        Ready = 0,

        /// <summary>
        /// The thread is running.
        /// </summary>
        Running = 1,

        /// <summary>
        /// Names the callers use for a running thread.
        /// </summary>
        Started = Running,
        Loading = Running,
        Processing = Running,

        /// <summary>
        /// The execution of the thread has completed.
        /// </summary>
        Completed = 4,
    }

    #endregion
}
