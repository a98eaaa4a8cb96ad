/*
 * Runs a synchronous function once. When the caller's options supply a retry condition that the
 * result meets, it runs the function again after a fixed delay until the condition clears or the
 * maximum retry count is reached. Options are built per call by handing a fresh RetryOption to the
 * caller's configuration delegate, and optional pre- and post-retry handlers can skip an attempt
 * or replace its result. The last output is returned either way, and exhausted retries raise no
 * exception.
 */
using System;
using System.Threading.Tasks;
using Torritix.DordeTor.Client.Logger;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Provides access to retry methods.
    /// </summary>
    public static class RetryPolicyManager
    {
        private static readonly ILogger _logger = LogManager.GetLogger(typeof(RetryPolicyManager));

        /// <summary>
        /// Retries the specified function based on the retry policies specified in the
        /// <paramref name="options"/>
        /// </summary>
        /// <typeparam name="TResponse">Type of the return value of <paramref name="inputFunction"/></typeparam>
        /// <param name="inputFunction">The function to execute.</param>
        /// <param name="options">Retry policy options.</param>
        /// <returns>The return value of the <paramref name="inputFunction"/>.</returns>
        public static async Task<TResponse> ExecuteAsync<TResponse>(Func<TResponse> inputFunction, Action<RetryOption<TResponse>> options = null)
        {
            if (inputFunction is null)
            {
                throw new ArgumentNullException(nameof(inputFunction), "Input Function cannot be null");
            }

            var retryCount = 0;
            // The function runs before the options are looked at, so it executes once even when no
            // retry is configured, and exceptions it throws are not caught.
            var output = inputFunction();

            if (options is null)
            {
                return output;
            }
            var retryOptions = new RetryOption<TResponse>();
            options(retryOptions);

            if (retryOptions.RetryCondition is null)
            {
                _logger.Info("No Retry Condition specified.");
                return output;
            }
            // This first check passes a retryCount of 0, while checks inside the loop pass the
            // attempt number starting at 1.
            var isRetryConditionMet = retryOptions.RetryCondition(output, retryCount);
            _logger.Info($"IsRetryConditionMet : {isRetryConditionMet}");

            if (!isRetryConditionMet)
            {
                _logger.Info("Retry Condition not met. Returning output.");
                return output;
            }

            // With MaxRetryCount 3 and a condition that stays true, the function runs four times
            // in total: once above and three times here.
            while (retryCount < retryOptions.MaxRetryCount)
            {
                await Task.Delay(retryOptions.RetryInterval);

                retryCount++;
                _logger.Info($"Retry Attempt {retryCount} of {retryOptions.MaxRetryCount}.");
                // A false from PreRetryHandler still uses up the attempt: the delay and count
                // advance, the function is skipped and output keeps its previous value.
                if (retryOptions.PreRetryHandler != null && !retryOptions.PreRetryHandler(output, retryCount))
                {
                    _logger.Error("Pre-Retry Handling failed.");
                    continue;
                }

                output = inputFunction();

                if (retryOptions.PostRetryHandler != null)
                {
                    _logger.Info("Post-Retry Handler.");
                    // The retry condition and the final return both see the handler's value, not
                    // the raw function result.
                    output = retryOptions.PostRetryHandler(output, retryCount);
                }

                isRetryConditionMet = retryOptions.RetryCondition(output, retryCount);
                _logger.Debug($"Is retry condition met : {isRetryConditionMet}");

                if (!isRetryConditionMet)
                {
                    break;
                }
            }
            return output;
        }
    }
}
