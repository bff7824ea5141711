/*
 * Turns a service name into the matching IAIService implementation and passes the request id to
 * its constructor. The training and prediction names for one feature map to the same class. Any
 * other name, including null, is logged and thrown.
 */
using Selrifen.MachineLearning.Services.StorageAnomalyServices;
using System;

namespace Selrifen.MachineLearning.Services
{
    public static class AIService
    {
        public static IAIService Create(int requestId, string serviceName)
        {
            switch (serviceName)
            {
                // Both names in each case pair return the same type.
                case "AIBackupAnomalyTraining":
                case "AIBackupAnomalyPrediction":
                    return new BackupAnomalyService(requestId);
                case "AIMissedBackupsTraining":
                case "AIMissedBackupsPrediction":
                    return new MissedBackupService(requestId);
                case "AIStorageForecastTraining":
                case "AIStorageForecastPrediction":
                    return new SizeForecastService(requestId);
                case "AIStorageAnomalyTraining":
                case "AIStorageAnomalyPrediction":
                    return new StorageAnomalyService(requestId);
                // Unknown names stop here, so callers never get a null service.
                default:
                    string errorMessage = $"AI Service {serviceName} has not been implemented";
                    Common.Log.Error(errorMessage);
                    throw new Exception(errorMessage);
            }
        }
    }
}
