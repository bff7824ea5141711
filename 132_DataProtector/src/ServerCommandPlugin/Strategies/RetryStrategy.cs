/*
 * Runs an action until it succeeds or maxAttempts calls have failed, sleeping a random time
 * between failed attempts. The last failure is logged as an error and rethrown only when
 * throwsException is set. A maxAttempts of zero or less never runs the action.
 */
using System;
using System.Threading;
using Selrifen.ManagedAPI;

namespace DataProtector.ServerCommandPlugin.Strategies
{
    internal class RetryStrategy
    {
        private Random random = new Random();

        public void Execute(
            System.Action action,
            int maxAttempts,
            int minWaitingTimeMilliseconds,
            int maxWaitingTimeMilliseconds,
            bool throwsException)
        {

            for (int currentAttempt = 0; currentAttempt < maxAttempts; currentAttempt++)
            {
                try
                {
                    action.Invoke();
                    break;
                }
                catch (Exception e)
                {
                    if (currentAttempt == maxAttempts - 1)
                    {
                        Logger.LogError("RetryStrategy::Attempt {0} of {1} (last attempt): Error {2} - Stack {3}", currentAttempt + 1, maxAttempts, e.Message, e.StackTrace);
                        if (throwsException)
                        {
                            // A bare throw keeps the original stack trace.
                            throw;
                        }
                    }
                    else
                    {
                        // The upper bound is exclusive, and Random.Next throws if the minimum
                        // exceeds the maximum.
                        int sleepTime = random.Next(minWaitingTimeMilliseconds, maxWaitingTimeMilliseconds);
                        Logger.LogWarn("RetryStrategy::Attempt {0} of {1} - Sleeping {2} ms... - Error {3} - Stack {4}", currentAttempt + 1, maxAttempts, sleepTime, e.Message, e.StackTrace);
                        Thread.Sleep(sleepTime);
                    }
                }
            }
        }
    }
}
