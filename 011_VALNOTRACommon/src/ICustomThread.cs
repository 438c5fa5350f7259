using System;

namespace VALNOTRA.Common
{
    /// <summary>
    /// This delegate declares the function pointer used for a custom thread.
    /// </summary>
    public delegate void CustomThreadCallback(CustomThreadResult result);

    /// <summary>
    /// This interface declares the method of a custom thread which can be disposed
    /// </summary>
    public interface ICustomThread : IDisposable
    {
        /// <summary>
        /// Gets the ID of the current thread
        /// </summary>
        Guid ID { get; }

        /// <summary>
        /// Gets the status of the thread
        /// </summary>
        CustomThreadStatus Status { get; }

        /// <summary>
        /// Gets or sets the name of the thread
        /// </summary>
        string ThreadName { get; set; }

        /// <summary>
        /// Gets the ID of the parent thread on which threads are called
        /// </summary>
        int ParentID { get; }
    }
}
