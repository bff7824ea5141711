using Selrifen.CPMAws.Api.Model;

namespace Selrifen.CPMAws.Mappers.Model
{
    /// <summary>
    /// Only RUNNING counts as unfinished; null is false, and every other status, including ones
    /// added later, counts as a result.
    /// </summary>
    static class ResultRecoveryStatus
    {
        public static bool HasResultStatus(RecoveryStatuses? status)
        {
            if (status == null) return false;
            switch (status)
            {
                case RecoveryStatuses.RUNNING:  return false;
                case RecoveryStatuses.SUCCESSFUL:
                case RecoveryStatuses.PARTIALLY_SUCCESSFUL:
                case RecoveryStatuses.FAILED:
                default: return true;
            }
        }
    }
}
