using Selrifen.CPMAws.Api.Model;

namespace Selrifen.CPMAws.Mappers.Model
{
    /// <summary>
    /// Only R (running) counts as unfinished; null is false, and every other status, including ones
    /// added later, counts as a result.
    /// </summary>
    static class ResultRecoveryStatus
    {
        public static bool HasResultStatus(RecoveryStatuses? status)
        {
            if (status == null) return false;
            switch (status)
            {
                case RecoveryStatuses.R:  return false;
                case RecoveryStatuses.A:
                case RecoveryStatuses.F:
                default: return true;
            }
        }
    }
}
