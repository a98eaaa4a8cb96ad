using System;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Retry policy read by RetryPolicyManager.ExecuteAsync.
    /// </summary>
    /// <typeparam name="TResponse">Type of the result of the retried function.</typeparam>
    public class RetryOption<TResponse>
    {
        /// <summary>
        /// Gets or sets the condition on the last result and the retry count under which the
        /// function runs again.
        /// </summary>
        public Func<TResponse, int, bool> RetryCondition { get; set; }

        /// <summary>
        /// Gets or sets the number of retries after the first run.
        /// </summary>
        public int MaxRetryCount { get; set; }

        /// <summary>
        /// Gets or sets the pause before each retry.
        /// </summary>
        public TimeSpan RetryInterval { get; set; } = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Gets or sets the hook run before a retry; false skips that attempt.
        /// </summary>
        public Func<TResponse, int, bool> PreRetryHandler { get; set; }

        /// <summary>
        /// Gets or sets the hook that may replace the result of a retry.
        /// </summary>
        public Func<TResponse, int, TResponse> PostRetryHandler { get; set; }

        public RetryOption<TResponse> RetryWhen(Func<TResponse, int, bool> condition)
        {
            RetryCondition = condition;
            return this;
        }

        public RetryOption<TResponse> RetryAttempts(int count)
        {
            MaxRetryCount = count;
            return this;
        }
    }
}
