/*
 * Passes a product-metrics message and its request id to the data layer and returns the integer it
 * gives back.
 */
namespace BLL.ProductMetrics
{
    using DAL.ProductMetricsDAL;

    public class LogProductMetricsMessageBLL
    {
        public static int LogProductMetricsMessage(int requestId, string message)
        {
            return LogProductMetricsMessageDAL.Instance.LogProductMetricsMessage(requestId, message);
        }
    }
}
