/*
 * Runs an action until it succeeds or its attempts run out, sleeping between failures. It returns
 * true on success and false or a rethrown exception on final failure.
 */
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Models;
using System;
using System.Threading;

namespace Selrifen.Rubrik.Strategies
{
    internal class RetryStrategy
    {
        private Random random = new Random();

        public bool Execute(Action action, int maxAttempts, int minWaitingTimeMilliseconds, int maxWaitingTimeMilliseconds, bool throwsException)
        {
            // With maxAttempts 3 the attempts are i = 0 to 3. Failures at 0 and 1 sleep a random
            // time, a failure at 2 sleeps Constants.TurnOffWaitingTime, and a failure at 3 is
            // final. With maxAttempts 0 the single attempt is already the last one.
            for (int i = 0, attempt = maxAttempts + 1; i < attempt; i++)
            {
                try
                {
                    action();

                    return true;
                }
                catch (Exception ex)
                {
                    if (i == (attempt - 2))
                    {
                        var turnOffWaitingTime = Constants.TurnOffWaitingTime;

                        Logger.LogWarn("RetryStrategy::Turning off to retry the api call {0} of {1} - Sleeping {2} ms... - Error {3} - Stack {4}",
                            i, maxAttempts, turnOffWaitingTime, ex.Message, ex.StackTrace);

                        Thread.Sleep(turnOffWaitingTime);
                    }
                    else if (i == (attempt - 1))
                    {
                        Logger.LogError("RetryStrategy::Attempt {0} of {1} (last attempt): Error {2} - Stack {3}",
                            i, maxAttempts, ex.Message, ex.StackTrace);

                        // On the final failure the exception is rethrown only if throwsException
                        // is set, and otherwise false is returned.
                        if (throwsException) { throw ex; }

                        return false;
                    }
                    else
                    {
                        // Random.Next excludes the upper bound, so the wait is at least the
                        // minimum and below the maximum. It throws if the minimum exceeds the
                        // maximum.
                        var current = random.Next(minWaitingTimeMilliseconds, maxWaitingTimeMilliseconds);

                        Logger.LogWarn("RetryStrategy::Attempt {0} of {1} - Sleeping {2} ms... - Error {3} - Stack {4}",
                            i, maxAttempts, current, ex.Message, ex.StackTrace);

                        Thread.Sleep(current);
                    }
                }
            }

            // This is reached only when maxAttempts is below zero, so the loop never runs and the
            // action is never called.
            return false;
        }
    }
}
