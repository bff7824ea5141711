/*
 * Contract for an AI service that runs model training and predictions asynchronously.
 */
using System.Threading.Tasks;

namespace Selrifen.MachineLearning.Services
{
    public interface IAIService
    {
        Task RunTrainingModelsAsync();

        Task RunPredictionsAsync();
    }
}
