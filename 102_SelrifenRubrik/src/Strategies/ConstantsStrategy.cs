/*
 * Applies job-request settings to the static Constants class: a record limit for the
 * breadth-search algorithm and five parallelism levels picked by the multithread execution
 * setting. Because the targets are static, every later reader of Constants sees the values from
 * the most recent Load call, so Load has to run before the work that reads them. Anything Load
 * does not assign keeps its earlier value, such as RecordLimit under other algorithms or every
 * level for an unlisted execution type.
 */
using System;
using static Selrifen.Rubrik.Api.Model.JobRequestParams;
using RubrikPlugin = Selrifen.Rubrik.RubrikPlugin;
using Constants = Selrifen.Rubrik.Models.Constants;

namespace Selrifen.Rubrik.Strategies
{
    internal class ConstantsStrategy
    {
        public void Load(Api.Model.JobRequestParams jobRequestParams)
        {
            // Only BreathSearch touches RecordLimit, and there is no else branch that resets it
            // for other algorithms.
            if (jobRequestParams.DataMiningAlgorithm == RubrikPlugin.DataMiningAlgorithmType.BreathSearch)
            {
                Constants.RecordLimit = 2048;
            }

            // There is no default case, so an execution type not listed here leaves all five
            // levels as they were.
            switch (jobRequestParams.MultithreadExecution)
            {
                case RubrikPlugin.MultithreadExecutionType.Low:
                    // Low is the only setting whose unique level ignores the processor count.
                    Constants.EventParallelRunsUniqueLevel = 1; // 1x
                    Constants.EventParallelRunsLevel1 = 2; // 2x
                    Constants.EventParallelRunsLevel2 = 1;  // 1x
                    Constants.EventParallelRunsLevel3 = 1;  // 1x
                    Constants.EventParallelRunsLevel4 = 1; // 1x

                    break;
                case RubrikPlugin.MultithreadExecutionType.Medium:
                    // From Medium upward the unique level is the logical processor count times a
                    // factor. On 8 processors Medium gives 8, High 16, Highest 24, Ultrahigh 32
                    // and Lightning 40, while levels 1 to 4 stay at 4, 2, 1, 1.
                    Constants.EventParallelRunsUniqueLevel = Environment.ProcessorCount; // CPUS
                    Constants.EventParallelRunsLevel1 = 4; // 4x
                    Constants.EventParallelRunsLevel2 = 2;  // 2x
                    Constants.EventParallelRunsLevel3 = 1;  // 1x
                    Constants.EventParallelRunsLevel4 = 1; // 1x

                    break;
                case RubrikPlugin.MultithreadExecutionType.High:
                    Constants.EventParallelRunsUniqueLevel = Environment.ProcessorCount * 2; // CPUS x 2
                    Constants.EventParallelRunsLevel1 = 4; // 4x
                    Constants.EventParallelRunsLevel2 = 2;  // 2x
                    Constants.EventParallelRunsLevel3 = 1;  // 1x
                    Constants.EventParallelRunsLevel4 = 1; // 1x

                    break;
                case RubrikPlugin.MultithreadExecutionType.Highest:
                    Constants.EventParallelRunsUniqueLevel = Environment.ProcessorCount * 3; // CPUS x 3
                    Constants.EventParallelRunsLevel1 = 4; // 4x
                    Constants.EventParallelRunsLevel2 = 2;  // 2x
                    Constants.EventParallelRunsLevel3 = 1;  // 1x
                    Constants.EventParallelRunsLevel4 = 1; // 1x

                    break;
                case RubrikPlugin.MultithreadExecutionType.Ultrahigh:
                    Constants.EventParallelRunsUniqueLevel = Environment.ProcessorCount * 4; // CPUS x 4
                    Constants.EventParallelRunsLevel1 = 4; // 4x
                    Constants.EventParallelRunsLevel2 = 2;  // 2x
                    Constants.EventParallelRunsLevel3 = 1;  // 1x
                    Constants.EventParallelRunsLevel4 = 1; // 1x

                    break;
                case RubrikPlugin.MultithreadExecutionType.Lightning:
                    Constants.EventParallelRunsUniqueLevel = Environment.ProcessorCount * 5; // CPUS x 5
                    Constants.EventParallelRunsLevel1 = 4; // 4x
                    Constants.EventParallelRunsLevel2 = 2;  // 2x
                    Constants.EventParallelRunsLevel3 = 1;  // 1x
                    Constants.EventParallelRunsLevel4 = 1; // 1x

                    break;
            }
        }
    }
}
