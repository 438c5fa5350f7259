namespace VALNOTRA.Common
{
    /// <summary>
    /// A task progress listener is a feedback mechanism by which a task can communicates its progress.
    /// </summary>
    public interface ITaskProgressListener
    {
        /// <summary>
        /// Gets or sets the progress message visible to the user
        /// </summary>
        string Message { get; set; }

        /// <summary>
        /// Gets or sets the percentage of progress
        /// </summary>
        int Percentage { get; set; }

        /// <summary>
        /// Gets or sets whether the progress bar is visible to the user
        /// </summary>
        bool ShowProgress { get; set; }
    }
}
