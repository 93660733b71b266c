namespace SelleNia
{
    /// <summary>
    /// Parameter name and values that size the worker pool of CSmartMultiTasks.
    /// </summary>
    public static class CExecutionLabels
    {
        /// <summary>Parameter that holds the number of workers (or AUTO / MAX).</summary>
        public const string THREAD_POOL_LABEL = "SmartMultiTasksThreads";

        /// <summary>Value used when the parameter is not set: automatic sizing.</summary>
        public const string THREAD_NUMBER_LABEL = AUTO_MODE;

        /// <summary>Workers added and removed as the queue grows and shrinks.</summary>
        public const string AUTO_MODE = "AUTO";

        /// <summary>As many workers as the processors allow.</summary>
        public const string MAX_MODE = "MAX";
    }
}
