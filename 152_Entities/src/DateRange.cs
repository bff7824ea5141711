/*
 * Plain pair of dates marking a range, with no check that DateFrom comes before DateTo.
 */
using System;

namespace Entities{
    public class DateRange
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
    }
}
