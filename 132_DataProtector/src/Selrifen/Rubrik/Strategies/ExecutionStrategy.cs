/*
 * Applies an action to each item of a sequence, either one at a time or in parallel, depending on
 * the capture mode.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Selrifen.Rubrik.Strategies {
    internal class ExecutionStrategy {
        private readonly Selrifen.Capture.Capture _captureMode;

        public ExecutionStrategy(Selrifen.Capture.Capture captureMode) {
            _captureMode = captureMode;
        }

        public void ForEach<T>(IEnumerable<T> stream, ParallelOptions parallelOptions, Action<T> action) {
            // Capture and Playback run the items in order on the calling thread. Other modes use
            // Parallel.ForEach, so order is not kept and the action must tolerate concurrent
            // calls.
            if (_captureMode == Selrifen.Capture.Capture.Capture || _captureMode == Selrifen.Capture.Capture.Playback) {
                foreach (var item in stream) {
                    action(item);
                }
            } else {
                Parallel.ForEach(stream, parallelOptions, item => {
                    action(item);
                });
            }
        }
    }
}
