/*
 * Pairs a start and an end value of the Common Date type.
 */
using Common;

namespace Selrifen.MachineLearning.DTO
{
    public class DateRange
    {
        public Date StartDate { get; set; }
        public Date EndDate { get; set; }
    }
}
