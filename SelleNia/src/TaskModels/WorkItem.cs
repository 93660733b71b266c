using System;

namespace TaskModels
{
    /// <summary>
    /// Task parameters...
    /// </summary>
    /// <typeparam name="T">T Type</typeparam>
    internal class WorkItem<T>
    {
        /// <summary>
        /// The action applied to every item this worker dequeues.
        /// </summary>
        public Action<T> action;
        public Int32 workerIndex;
    }
} // namespace...
