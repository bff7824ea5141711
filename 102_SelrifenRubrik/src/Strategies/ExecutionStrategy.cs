using Selrifen.Capture;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace Selrifen.Rubrik.Strategies
{
    internal class ExecutionStrategy
    {
        private readonly Capture.Capture _captureMode;

        public ExecutionStrategy(Capture.Capture captureMode)
        {
            _captureMode = captureMode;
        }

        /// <summary>
        /// In Capture and Playback modes items run one by one in order on the calling thread. In
        /// other modes they run in parallel, so the action must be thread-safe.
        /// </summary>
        public void ForEach<T>(IEnumerable<T> stream, ParallelOptions parallelOptions, Action<T> action)
        {
            switch (_captureMode)
            {
                case Capture.Capture.Capture:
                case Capture.Capture.Playback:
                    foreach (var t in stream)
                    {
                        action(t);
                    }
                    break;

                default:
                    Parallel.ForEach(stream, parallelOptions, (item) => action(item));
                    break;
            }
        }
    }
}
